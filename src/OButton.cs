using UnityEngine;

/// <summary>
/// A touchable button: its press and release go to OGameMgr, which hands them on.
/// </summary>
public class OButton : MonoBehaviour
{
    public string m_buttonId;

    protected virtual void OnMouseDown()
    {
        Singleton<OGameMgr>.Instance.OnButtonDown(this);
    }

    protected virtual void OnMouseUp()
    {
        Singleton<OGameMgr>.Instance.OnButtonUp(this);
    }
}
