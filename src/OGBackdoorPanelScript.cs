using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The debug backdoor: a knob that opens a panel of titles, buttons and spacing, with a status
/// line at the top. The knob shows only while ShowKnob is in force (the settings screen).
/// </summary>
public class OGBackdoorPanelScript : Singleton<OGBackdoorPanelScript>
{
    public delegate void OnClickEvent();

    const string KnobLabel = "Backdoor";

    // A title has no click event; a spacing has neither title nor click event.
    List<string> m_titles = new List<string>();
    List<OnClickEvent> m_onClicks = new List<OnClickEvent>();
    bool m_isKnobShown;
    bool m_isOpen;

    public string Status { get; set; }

    public void AddButton(string title, OnClickEvent onClick)
    {
        m_titles.Add(title);
        m_onClicks.Add(onClick);
    }

    public void AddTitle(string title)
    {
        AddButton(title, null);
    }

    public void AddSpacing()
    {
        AddButton(null, null);
    }

    public void ShowKnob()
    {
        m_isKnobShown = true;
    }

    public void HideKnob()
    {
        m_isKnobShown = false;
        m_isOpen = false;
    }

    void OnGUI()
    {
        if (!m_isKnobShown)
        {
            return;
        }

        if (GUILayout.Button(KnobLabel))
        {
            m_isOpen = !m_isOpen;
        }
        if (!m_isOpen)
        {
            return;
        }

        GUILayout.Label(Status);
        for (int i = 0; i < m_titles.Count; i++)
        {
            if (m_titles[i] == null)
            {
                GUILayout.Space(10);
            }
            else if (m_onClicks[i] == null)
            {
                GUILayout.Label(m_titles[i]);
            }
            else if (GUILayout.Button(m_titles[i]))
            {
                m_onClicks[i]();
            }
        }
    }
}
