using UnityEngine;
using DG.Tweening;
public class cloudMove : MonoBehaviour {
    public Vector2 StartPoint;
    public Vector2 EndPoint;
    public int speed;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnEnable()
    {
        // Drifts to EndPoint over 90 seconds from wherever it sits on each enable.
        this.gameObject.transform.GetComponent<RectTransform>().DOAnchorPos(EndPoint, 90, false);
    }
}
