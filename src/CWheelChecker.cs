using UnityEngine;

public class CWheelChecker : MonoBehaviour
{
	public Color m_colorNormal;
	public Color m_colorCurrency;
	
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
		// Trigger contact with this tag kills at once, regardless of the current state.
		if(other.gameObject.tag=="ObstacleDieNoDelay")
		{
			RCharacter.instance.Die(false);
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		RCharacter.instance.m_isGrounded++;

		// if collision came too late then don't process anything
		if(RCharacter.instance.m_eState==RGAME_STATE.DIE)
		{
			return;
		}
		
		// game is already waiting to die, consequent collision will
		// be restricted 
		if(RCharacter.instance.m_eState==RGAME_STATE.DYING)
		{
			return;
		}

		// Death here does not return, so the landing checks below still run for the same contact.
		if(coll.gameObject.tag=="ObstacleDie")
		{
			RCharacter.instance.Die(true);
		}
		if(coll.gameObject.tag=="ObstacleDieNoDelay")
		{
			RCharacter.instance.Die(false);
		}
		
		// determines how the character landed 
		// check what kind of pole the character was standing on
		if(coll.gameObject.GetComponent<RPlatformChunkRedirect>()==null)
		{
			return;
		}
		RPlatformChunk scriptParentChunk=
		coll.gameObject.GetComponent<RPlatformChunkRedirect>().scriptPlatformChunk;
		
		// determine if landed properly on extra pole 
		// hit obstacle (Landing pole)
		if(RCharacter.instance.m_isGrounded>=1)
		{
			if(scriptParentChunk!=null)
			{
				if(!scriptParentChunk.m_hasLanded &&
					coll.gameObject.tag=="Obstacle")
				{
					scriptParentChunk.m_hasLanded=true;
					
					// if character is flipping then change color of effect
					// else change it back to normal color
					if(RCharacter.instance.m_flipCount>0)
					{
						scriptParentChunk.m_rendererLandingPoleEffect.GetComponent<SpriteRenderer>().color=
						m_colorCurrency;
					}
					else
					{
						scriptParentChunk.m_rendererLandingPoleEffect.GetComponent<SpriteRenderer>().color=
						m_colorNormal;
					}
					LeanTween.alpha(scriptParentChunk.m_rendererLandingPoleEffect.gameObject,0,0.2f);
					
					// Zeroing velocity keeps the character standing on the pole instead of sliding
					// off.
					GetComponent<Rigidbody2D>().velocity=Vector2.zero;
					
					RCharacter.instance.Score(1);
				}
				// landed on high pole, generate currencyicon and add
				else if(!scriptParentChunk.m_hasLanded &&
						coll.gameObject.tag=="ObstacleHigh")
				{
					scriptParentChunk.m_hasLanded=true;
					
					
					scriptParentChunk.m_rendererLandingPoleEffect.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
					LeanTween.alpha(scriptParentChunk.m_rendererLandingPoleEffect.gameObject,0,0.2f);
					
					GetComponent<Rigidbody2D>().velocity=Vector2.zero;
					
					// A high pole pays 99 currency instead of score.
					RCharacter.instance.AddCurrency(99);
				}
			}
		}
	}

	void OnCollisionExit2D(Collision2D coll)
	{
		RCharacter.instance.m_isGrounded--;
	}
}
