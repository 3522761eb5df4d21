/*
 * Reports a near miss to Character when an obstacle leaves this trigger, unless the character is
 * dead.
 */
using UnityEngine;

public class CNearMissChecker : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.tag=="Obstacle")
		{
			if(Character.instance.m_eState==CGAME_STATE.DIE)
			{
				return;
			}
		}
	}
	
	void OnTriggerExit2D (Collider2D other)
	{
		if(other.gameObject.tag=="Obstacle")
		{
			if(Character.instance.m_eState==CGAME_STATE.DIE)
			{
				return;
			}
			// Counted on exit, not entry, once the obstacle has passed through.
			Character.instance.NearMiss();
		}
	}
}
