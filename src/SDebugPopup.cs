/*
 * A debug popup that returns to the home popup when its back button is released, using the game
 * manager.
 */
using UnityEngine;

public class SDebugPopup : OPopupScene 
{
    public SDebugPopup(): base()
    {

    }
            
    void Start() 
    {
        
    }
    
    void Update() 
    {
        
    }
    
    /// <summary>
    /// Buttons are matched by their string id, so a button whose id differs is ignored.
    /// </summary>
    public override void OnButtonUp(OButton button)
    {
        if (button.m_buttonId == "btn_back") 
        {
            Singleton<OGameMgr>.Instance.ShowPopup("SHomePopup");
        }
        else
        if (button.m_buttonId == "btn_interstitial") 
        {
            
        }
    }
}
