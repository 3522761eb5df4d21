/*
 * Serializable list of objects indexed by difficulty, whose name lookup clamps high levels to the
 * last entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RPLATFORM
{
	public List<GameObject> m_listDifficulty;
	
	public RPLATFORM()
	{
	}

	public string GetDifficulty(int difficulty)
	{
		// With three entries, difficulty 5 returns entry 2's name; a negative difficulty or an
		// empty list throws.
		if (difficulty > m_listDifficulty.Count - 1)
		{
			return m_listDifficulty[m_listDifficulty.Count - 1].name;
		}
		return m_listDifficulty[difficulty].name;
	}
}
