/*
 * Anchoring enums for screen positioning; None is the zero member of each.
 */
using UnityEngine;

public enum OGAnchorX
{
  None,
  Center,
  Left,
  Right
}

public enum OGAnchorY
{
  None,
  Center,
  Top,
  Bottom
}

public enum OGPositioningTypeEnum
{
  None = 0,
  Anchor = 1,
  PercentageSpread = 2
}
