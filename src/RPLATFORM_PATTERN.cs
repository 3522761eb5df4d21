/*
 * Serializable ordered sequence of platform types that makes up one pattern.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RPLATFORM_PATTERN
{
	public List<RPLATFORM_TYPE> m_listPattern;
	
	public RPLATFORM_PATTERN()
	{
	}
}
