using UnityEngine;
using System;

/// <summary>
/// One look of the world: colours of each background layer, the sprites of its scenery and where the
/// sun stands.
/// </summary>
[Serializable]
public class RBackgroundColorData
{
	public Color m_colorBG;
	public Color m_colorMountain;
	public Color m_colorMountainBack;
	public Color m_colorSun;
	public Color m_colorOcean;
	public Color m_colorLand;
	public Color m_colorVignette;
	public Sprite spriteForegroundObject;
	public Sprite spriteBackgroundObject;
	public Sprite spriteCloudObjectLow;
	public Sprite spriteCloudObjectHigh;
	public bool isDark;
	public Vector3 m_positionSun;

	public RBackgroundColorData()
	{
	}
}
