/*
 * Pairs a lane type with a list of lane speeds.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SDifficulty
{
	public LaneType lanetype;
	public List<float> lanespeed;
}
