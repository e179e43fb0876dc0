using UnityEngine;
using DG.Tweening;
public class DelPrefab : MonoBehaviour {
    public Vector2 posOut = new Vector2(0, 0);
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Closes the panel the same way a second click on a spot does. It clears the flag so the next
    /// click on a spot opens the panel again.
    /// </summary>
    void OnMouseUp()
    {
        Control.instance.RemovePre_Choose();
        Control.instance.panel_control.GetComponent<RectTransform>().DOAnchorPos(posOut, 0).SetEase(Ease.OutBack);
        Control.instance.delPrefabUpSell = false;
    }
}
