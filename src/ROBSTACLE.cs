/*
 * Serializable record of one obstacle: platform type, 2D position and difficulty.
 */
using UnityEngine;
using System;

[Serializable]
public class ROBSTACLE
{
	public RPLATFORM_TYPE type;
	public Vector2 position;
	public int difficulty;

	public ROBSTACLE()
	{
	}
}
