/*
 * Plays the clips of m_listAudio in turn, one per call, wrapping to the first after the last.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CSFXHandler
{
	public List<AudioClip> m_listAudio;
	private int m_currentAudio;
	
	public void PlaySFX()
	{
		Singleton<OAudioMgr>.Instance.PlaySFX(m_listAudio[m_currentAudio],false);
		m_currentAudio++;
		if(m_currentAudio>=m_listAudio.Count)
		{
			m_currentAudio=0;
		}
	}
}
