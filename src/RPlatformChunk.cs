/*
 * Holds the scene references for one platform segment and its landed flag. Reset puts both back to
 * the not-yet-landed state, with the landing pole effect hidden.
 */
using UnityEngine;

public class RPlatformChunk : MonoBehaviour
{
	public bool m_hasLanded = false;
	public GameObject m_rootEnd = null;
	public GameObject m_rootTopGap = null;
	public GameObject m_rootCoinSpawn = null;
	public SpriteRenderer m_rendererLandingPole = null;
	public SpriteRenderer m_rendererLandingPole2 = null;
	public SpriteRenderer m_rendererLandingPoleEffect = null;
	public string m_debugSettings;
	public GameObject m_objectFlag = null;

	// Use this for initialization
	void Awake()
	{
	}

	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void Reset()
	{
		// Zero alpha hides the effect sprite, and clearing m_hasLanded lets the chunk count a
		// landing again.
		m_rendererLandingPoleEffect.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		m_hasLanded = false;
	}
}
