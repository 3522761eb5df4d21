/*
 * An about popup that goes back to the home popup when its back button is released; other buttons
 * do nothing.
 */
using UnityEngine;

public class SAboutPopup : OPopupScene 
{
    public SAboutPopup(): base()
    {

    }
            
    void Start() 
    {
        
    }
    
    void Update() 
    {
        
    }
    
    public override void OnButtonUp(OButton button) 
    {
        if (button.m_buttonId == "btn_back") 
        {
            Singleton<OGameMgr>.Instance.ShowPopup("SHomePopup");
        }
    }
}
