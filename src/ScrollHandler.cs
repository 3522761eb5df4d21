using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This dragger content block doing nothing but to bridge Unity IDragHandler interface to the legacy application.
/// </summary>
public class ScrollHandler : MonoBehaviour, IDragHandler, IEndDragHandler {
	/// <summary>
	/// Referenced by the legacy application.
	/// </summary>
	public RShopPopup m_scriptShop;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called when dragging has done. Need to handle this too.
	/// </summary>
	/// <param name="data"></param>
	public void OnEndDrag(PointerEventData data) {
		// Passing the end of a drag on lets the shop finish its scroll; without it RShopPopup
		// would only ever see OnDrag.
		m_scriptShop.OnEndDrag(data);
	}

	/// <summary>
	/// Interface Event made for you.
	/// </summary>
	/// <param name="data">Data.</param>
	public void OnDrag(PointerEventData data) {
		// Runs on each drag move. m_scriptShop must be assigned in the Inspector, or this throws.
		m_scriptShop.OnDrag(data);
	}
}
