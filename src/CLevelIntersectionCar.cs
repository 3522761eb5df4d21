/*
 * Moves a car diagonally while alive, looping it between two x limits, until hitting the player or
 * an obstacle freezes it; Reset restores its first position and sprite.
 */
using UnityEngine;

public class CLevelIntersectionCar : MonoBehaviour
{
	public float SPEED;
	public float m_minPosition = -12;
	public float m_maxPosition = 16;
	public float m_direction=1;
	public Sprite frontSprite;
	public Sprite backSprite;
	public Sprite frontFastSprite;
	public Sprite backFastSprite;
	
	private bool m_isDead;
	private float m_currentY;
	public int m_defaultSortingLayer;
	
	private Vector3 m_positionInitial;
	
	// Use this for initialization
	void Awake ()
	{
		// Each wrap reuses this y, undoing the height the diagonal velocity added.
		m_currentY = transform.localPosition.y;
		m_positionInitial = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_isDead)
		{
			// Set every frame; direction 1 and SPEED 10 give (9, 5.2).
			GetComponent<Rigidbody2D>().velocity=new Vector3(m_direction*SPEED*0.9f,m_direction*SPEED*0.52f);
			// Past 16 by default, the car jumps to m_minPosition; the reverse happens below.
			if(transform.localPosition.x > m_maxPosition)
			{
				transform.localPosition=new Vector3(m_minPosition,m_currentY,0);
			}
			if(transform.localPosition.x < m_minPosition)
			{
				transform.localPosition=new Vector3(m_maxPosition,m_currentY,0);
			}
		}
	}
	
	public void SetSortingOrder(int sortingorder)
	{
	}
	
	public void SetValues(int sortingorder, float direction)
	{
		m_defaultSortingLayer=sortingorder;
		m_direction=direction;
	}
	
	public void Reset()
	{
		// While still zero, the current position becomes the start that later calls return to.
		if(m_positionInitial==Vector3.zero)
		{
			m_positionInitial = transform.localPosition;
		}
		m_isDead = false;
		GetComponent<Rigidbody2D>().isKinematic=false;
		transform.localPosition = m_positionInitial;
		
		// For example, 3 gives frontFastSprite, -3 backFastSprite and -1 backSprite; a null sprite
		// falls through to the next case.
		if((frontFastSprite!=null)&&(m_direction>2))
		{
			GetComponent<SpriteRenderer>().sprite=frontFastSprite;
		}
		else
		if((backFastSprite!=null)&&m_direction<-2)
		{
			GetComponent<SpriteRenderer>().sprite=backFastSprite;
		}
		else
		if((backSprite!=null)&&(m_direction<0))
		{
			GetComponent<SpriteRenderer>().sprite=backSprite;
		}
		else
		if(frontSprite!=null)
		{
			GetComponent<SpriteRenderer>().sprite=frontSprite;
		}
		
	}
	
	void ResetRoutine()
	{
		transform.localPosition = m_positionInitial;
	}
	
	public void Die()
	{
		if(m_isDead)
		{
			return;
		}
		
		m_isDead = true;
		
		// With the body kinematic and m_isDead set, Update no longer pushes the car.
		GetComponent<Rigidbody2D>().isKinematic=true;
		
	}
	
	void OnCollisionEnter2D (Collision2D collision)
	{
		if(collision.gameObject.tag=="Player" ||
			collision.gameObject.tag=="Obstacle")
		{
			Die();
			Character.instance.Bump();
		}
	}
	
}
