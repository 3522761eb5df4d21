/*
 * Plays crossing sounds and switches a stop light as the train moves right: bells and red past
 * -30, train sound past -10, green past 10; below -30 it rearms.
 */
using UnityEngine;

public class CTrain : MonoBehaviour
{
	public AudioClip m_audioBells;
	public AudioClip m_audioTrain;
	
	public SpriteRenderer m_stopLight;
	public Sprite m_redLight;
	public Sprite m_greenLight;
	
	private int m_currentPhase;
	
	void OnEnable()
	{
		// Each enable restarts the sequence at phase 0.
		m_currentPhase = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_currentPhase==0)
		{
			if(transform.localPosition.x > -30)
			{
				Singleton<OAudioMgr>.Instance.PlaySFX(m_audioBells,false);
				m_stopLight.sprite=m_redLight;
				m_currentPhase = 1;
			}
		}
		else
		if(m_currentPhase==1)
		{
			if(transform.localPosition.x > -10)
			{
				Singleton<OAudioMgr>.Instance.PlaySFX(m_audioTrain,false);
				m_stopLight.sprite=m_redLight;
				m_currentPhase = 2;
			}
		}
		else
		if(m_currentPhase==2)
		{
			if(transform.localPosition.x > 10)
			{
				m_stopLight.sprite=m_greenLight;
				m_currentPhase = 3;
			}
		}
		else
		if(m_currentPhase==3)
		{
			// Rearm only after the train is back below -30.
			if(transform.localPosition.x < -30)
			{
				m_currentPhase = 0;
			}
		}
	}
}
