using UnityEngine;

public class CObstacleChecker : MonoBehaviour
{
	public AudioClip m_audioSplash;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.GetComponent<Rigidbody2D>()!=null)
		{
			// High drag plus zeroed velocities makes the body stop almost at once, as if sinking
			// into water.
			other.GetComponent<Rigidbody2D>().drag=50;
			other.GetComponent<Rigidbody2D>().angularVelocity=0;
			other.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
			
			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioSplash,false);
		}
	}
}
