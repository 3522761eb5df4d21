using UnityEngine;

/// <summary>
/// A background layer that follows the camera at a share of its speed, so far layers seem to move
/// slower; Reset puts the layer back at its start.
/// </summary>
public class Parallaxer : MonoBehaviour
{
	public GameObject m_objectCamera;
	public float m_speed = 0.5f;

	Vector3 m_startPosition;
	float m_startCameraX;

	void Awake()
	{
		m_startPosition = transform.localPosition;
		m_startCameraX = m_objectCamera.transform.position.x;
	}

	void LateUpdate()
	{
		float moved = m_objectCamera.transform.position.x - m_startCameraX;
		transform.localPosition = new Vector3(m_startPosition.x + moved * m_speed, m_startPosition.y, m_startPosition.z);
	}

	public void Reset()
	{
		transform.localPosition = m_startPosition;
		m_startCameraX = m_objectCamera.transform.position.x;
	}
}
