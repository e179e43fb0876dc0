using UnityEngine;
using UnityEngine.EventSystems;
public class SellPointerDown : MonoBehaviour, IPointerDownHandler {

	/// <summary>
	/// Selling fires on pointer down, not on release.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
    {
        Control.instance.Sell_gun();
    }
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
