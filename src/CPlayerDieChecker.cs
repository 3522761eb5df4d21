using UnityEngine;

public class CPlayerDieChecker : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		// Any collision except with a coin kills the player.
		if(coll.gameObject.tag!="Coin")
		{
			RCharacter.instance.Die(true);
		}
	}
}
