/*
 * ShowPopup searches every OPopupScene child, inactive ones included, and the last match by object
 * name wins. It deactivates the popup shown before, records the new one in m_currentPopup and
 * activates it. HidePopup clears that record, and from then on buttons, Escape and pauses go to
 * the first active OGameScene on this object or its children, looked up again on each call.
 * Routing reads only m_currentPopup, so a popup deactivated by other means still gets events until
 * HidePopup runs.
 */
using UnityEngine;

/// <summary>
/// Owns the scene and its popups (children of this object): shows one popup at a time by name and
/// hands button presses, Escape and application pauses to the shown popup, else to the scene.
/// </summary>
public class OGameMgr : Singleton<OGameMgr>
{
    OPopupScene m_currentPopup;

    OGameScene CurrentScene
    {
        get { return GetComponentInChildren<OGameScene>(); }
    }

    public void ShowPopup(string popupName)
    {
        OPopupScene popup = null;
        foreach (OPopupScene item in GetComponentsInChildren<OPopupScene>(true))
        {
            if (item.gameObject.name == popupName)
            {
                popup = item;
            }
        }
        if (popup == null)
        {
            Debug.LogError("OGameMgr: no popup named " + popupName);
            return;
        }
        // Showing the popup that is already shown skips the deactivation, so it stays active and
        // its OnEnable does not run again.
        if (m_currentPopup != null && m_currentPopup != popup)
        {
            m_currentPopup.gameObject.SetActive(false);
        }
        m_currentPopup = popup;
        popup.gameObject.SetActive(true);
    }

    public void HidePopup()
    {
        if (m_currentPopup != null)
        {
            m_currentPopup.gameObject.SetActive(false);
        }
        m_currentPopup = null;
    }

    public void OnButtonDown(OButton button)
    {
        if (m_currentPopup != null)
            m_currentPopup.OnButtonDown(button);
        else if (CurrentScene != null)
            CurrentScene.OnButtonDown(button);
    }

    public void OnButtonUp(OButton button)
    {
        if (m_currentPopup != null)
            m_currentPopup.OnButtonUp(button);
        else if (CurrentScene != null)
            CurrentScene.OnButtonUp(button);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_currentPopup != null)
                m_currentPopup.OnKeycodeEscape();
            else if (CurrentScene != null)
                CurrentScene.OnKeycodeEscape();
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (m_currentPopup != null)
            m_currentPopup.OnScenePause(paused);
        else if (CurrentScene != null)
            CurrentScene.OnScenePause(paused);
    }
}
