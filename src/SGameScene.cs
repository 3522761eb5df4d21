/*
 * A game scene that passes every button press, button release, escape key and pause change to the
 * shared RCharacter instance, so all input handling takes place there.
 */
using UnityEngine;

public class SGameScene : OGameScene 
{
    public SGameScene() : base()
    {
    }
            
    void Start()
    {
    }
    
    void Update() 
    {
    }
    
    public override void OnButtonDown(OButton button) 
    {
        RCharacter.instance.OnButtonDown(button);
    }
    
    public override void OnButtonUp(OButton button) 
    {
        RCharacter.instance.OnButtonUp(button);
    }

    public override void OnKeycodeEscape()
    {
        RCharacter.instance.OnKeycodeEscape();
    }

    /// <summary>
    /// The paused flag is passed on unchanged.
    /// </summary>
    public override void OnScenePause(bool paused)
    {
        RCharacter.instance.OnScenePause(paused);
    }
}
