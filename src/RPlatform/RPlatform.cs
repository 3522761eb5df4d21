using UnityEngine;

/// <summary>
/// A platform piece of the pattern-based level generators: its landing pole renderers, the offsets
/// that place it and the next piece for each platform kind, and its best-score marker.
/// </summary>
public class RPlatform : MonoBehaviour
{
	public SpriteRenderer m_rendererLandingPole;
	public SpriteRenderer m_rendererLandingPole2;
	public GameObject m_bestScore;
	public OLabel m_labelScore;
	public string m_debugSettings;
	public float defaultRotation;
	public Vector2 m_offset;
	public Vector2 m_offsetAfter;
	public Vector2 m_offsetPole;
	public Vector2 m_offsetGap;
	public Vector2 m_offsetCurve;
	public Vector2 m_offsetTilt;
	public Vector2 m_offsetBox;
	public Vector2 m_offsetOval;
	public Vector2 m_offsetPolebox;
	public Vector2 m_offsetRotate;

	/// <summary>
	/// Puts a reused piece back at its default rotation.
	/// </summary>
	public void Reset()
	{
		transform.localEulerAngles = new Vector3(0, 0, defaultRotation);
	}
}
