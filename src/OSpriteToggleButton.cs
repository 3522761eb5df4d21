/// <summary>
/// A button that flips m_isToggled on each release, before the release is handed on.
/// </summary>
public class OSpriteToggleButton : OButton
{
    public bool m_isToggled;

    protected override void OnMouseUp()
    {
        m_isToggled = !m_isToggled;
        base.OnMouseUp();
    }
}
