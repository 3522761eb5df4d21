using UnityEngine;

/// <summary>
/// Spins its object about z at a steady speed, in degrees a second, while enabled.
/// </summary>
public class Rotater : MonoBehaviour
{
	public float m_speed = -360f;

	void Update()
	{
		transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z + m_speed * Time.deltaTime);
	}
}
