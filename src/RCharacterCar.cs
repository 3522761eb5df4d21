using UnityEngine;

/// <summary>
/// One bike the player can ride: its look, wheels and speed, and how it is unlocked, by a coin
/// price (score 0) or by reaching a score.
/// </summary>
public class RCharacterCar : MonoBehaviour
{
	public Sprite spriteCar;
	public Rigidbody2D wheelback;
	public Rigidbody2D wheelfront;
	public Vector2 backAnchor;
	public Vector2 frontAnchor;
	public GameObject rootWheelBackPosition;
	public GameObject rootWheelFrontPosition;
	public float speed;
	public int price;
	public int score;
	public bool unlocked;
	public int m_unlockIndex;
	public bool hasColor;
	public RBackgroundColorData m_backgroundData;
}
