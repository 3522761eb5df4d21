/*
 * Serializable data for a chunk: a list of obstacle entries, each pairing a platform type with
 * enum choices and float values for rotation, position, scale and gap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RCHUNKOBSTACLE
{
	public RPLATFORM_TYPE type;
	public RCHUNKOBSTACLE_ROTATION rotationType;
	public float customRotation;

	public RCHUNKOBSTACLE_DISTANCE distanceType;
	public float customXPosition;
	public RCHUNKOBSTACLE_HEIGHT heightType;
	public float customYPosition;
	public RCHUNKOBSTACLE_SIZE scaleType;
	public float customScale;
	public RCHUNKOBSTACLE_SIZE gapDistanceType;
	public float customGapDistance;
	public bool isDecisionMake;
	public bool isMilestoneChunk;
}

[Serializable]
public class RCHUNK
{
	/// <summary>
	/// The constructor assigns nothing, so this list stays unset unless deserialization or a caller
	/// fills it.
	/// </summary>
	public List<RCHUNKOBSTACLE> m_listObstacles;
	
	public RCHUNK()
	{
	}
}
