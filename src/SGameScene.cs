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
    
    /// <summary>
    /// Presses are not handled by the scene; both down and up go straight to the player character.
    /// </summary>
    public override void OnButtonDown(OButton button) 
    {
        Character.instance.OnButtonDown(button);
    }
    
    public override void OnButtonUp(OButton button) 
    {
        Character.instance.OnButtonUp(button);
    }
}
