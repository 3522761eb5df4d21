using UnityEngine;

/// <summary>
/// Keeps the camera level with the target along x, at a fixed offset, while enabled.
/// </summary>
public class CFollowCamera : MonoBehaviour
{
	public GameObject m_target;
	public float m_offsetX;

	void LateUpdate()
	{
		transform.position = new Vector3(m_target.transform.position.x + m_offsetX, transform.position.y, transform.position.z);
	}
}
