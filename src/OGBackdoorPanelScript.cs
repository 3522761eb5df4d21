public class OGBackdoorPanelScript : Singleton<OGBackdoorPanelScript>
{
    public delegate void OnClickEvent();
    public void AddButton(string title, OnClickEvent onClick) { }
    public void AddTitle(string title) { }
    public void AddSpacing() { }
    public void ShowKnob() { }
    public void HideKnob() { }
}
