using UnityEngine;

/// <summary>
/// A scene under OGameMgr: it hears the buttons, Escape and application pauses while no popup is shown.
/// </summary>
public class OGameScene : MonoBehaviour
{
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
