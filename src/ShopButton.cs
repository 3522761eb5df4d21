using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This content block will be on Let's Shop popup menu.
/// </summary>
public class ShopButton : MonoBehaviour {
	/// <summary>
	/// box, Image component
	/// The container.
	/// </summary>
	public Image container;

	/// <summary>
	/// If locked, this will display required content underneath the box.
	/// </summary>
	public Text text;

	/// <summary>
	/// Need to look at the design doc 'Charactor List'.
	/// The text name.
	/// </summary>
	public Text textName;

	/// <summary>
	/// The character's body.
	/// </summary>
	public Image body;

	/// <summary>
	/// The character's back wheel.
	/// </summary>
	public Image wheelback;

	/// <summary>
	/// the character's front wheel.
	/// </summary>
	public Image wheelfront;

	/// <summary>
	/// star "get more coin"
	/// </summary>
	public Image star;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
