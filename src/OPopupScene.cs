using UnityEngine;

/// <summary>
/// A popup under OGameMgr, shown by name with ShowPopup; while shown it hears the buttons, Escape
/// and application pauses instead of the scene.
/// </summary>
public class OPopupScene : MonoBehaviour
{
    public virtual void OnEnable()
    {
    }

    public virtual void OnButtonDown(OButton button)
    {
    }

    public virtual void OnButtonUp(OButton button)
    {
    }

    public virtual void OnKeycodeEscape()
    {
    }

    public virtual void OnScenePause(bool paused)
    {
    }
}
