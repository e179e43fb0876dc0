using UnityEngine;

/// <summary>
/// Holds values set in the inspector and has no behaviour of its own.
/// </summary>
public class ValueTower : MonoBehaviour {
	public int valueTower;
	public GameObject sideBlue;
	public GameObject sideRed;
	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
