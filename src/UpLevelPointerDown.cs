using UnityEngine;
using UnityEngine.EventSystems;

public class UpLevelPointerDown : MonoBehaviour,IPointerDownHandler {

	/// <summary>
	/// Building and upgrading both go through UpLevel, which picks one based on the state of the
	/// spot.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
    {
        Control.instance.UpLevel();
    }
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
