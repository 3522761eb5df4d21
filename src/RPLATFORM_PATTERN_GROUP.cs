/*
 * Serializable group that collects several platform patterns into one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RPLATFORM_PATTERN_GROUP
{
	public List<RPLATFORM_PATTERN> m_listPattern;
	
	public RPLATFORM_PATTERN_GROUP()
	{
	}
}
