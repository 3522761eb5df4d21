/*
 * Serializable tuning data for one obstacle type: lists of 2D positions grouped into up, mid, down
 * and superdown bands, each band with a second Random list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ROBSTACLEPOSITIONTUNING
{
	public RPLATFORM_TYPE obstacleType;
	public List<Vector2> m_listUp;
	public List<Vector2> m_listUpRandom;

	public List<Vector2> m_listMid;
	public List<Vector2> m_listMidRandom;

	public List<Vector2> m_listDown;
	public List<Vector2> m_listDownRandom;

	public List<Vector2> m_listSuperdown;
	public List<Vector2> m_listSuperdownRandom;

	public ROBSTACLEPOSITIONTUNING()
	{
	}
}
