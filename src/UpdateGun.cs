using UnityEngine;

public class UpdateGun : MonoBehaviour {
    private GameManagerBehavior gameManager;
    public GameObject tower;
    public int valueGun;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }
	
	// Update is called once per frame
	void Update () {
		// Checked every frame. Gold equal to valueGun shows the tower.
		if (gameManager.Gold >= valueGun)
        {
            tower.SetActive(true);
        }
        else
        {
            tower.SetActive(false);
        }
	}
}
