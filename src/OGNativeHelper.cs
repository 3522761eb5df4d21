/*
 * Holds one shared flag that other native helpers read before writing debug logs.
 */
using UnityEngine;

public class OGNativeHelper : Singleton<OGNativeHelper>
{
    bool m_logEnabled;
    public bool LogEnabled {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }
}
