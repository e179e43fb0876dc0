/*
 * Each frame, shows either the available or the greyed-out version of two tower buttons, based on
 * the GameManager's Gold. tower1 needs at least 200 and tower2 at least 300. The GameManager
 * object is found by name once, in Start.
 */
using UnityEngine;

public class Choose_tower : MonoBehaviour {
    private GameManagerBehavior gameManager;
    public GameObject tower1;
    public GameObject tower1_off;
    public GameObject tower2;
    public GameObject tower2_off;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }
	
	// Update is called once per frame
	void Update () {
	    if (gameManager.Gold >= 200)
        {
            tower1.SetActive(true);
            tower1_off.SetActive(false);
        }
        else
        {
            tower1.SetActive(false);
            tower1_off.SetActive(true);
        }

        // Example: with Gold 250, tower1 is active while tower2_off is shown instead of tower2.
        if (gameManager.Gold >= 300)
        {
            tower2.SetActive(true);
            tower2_off.SetActive(false);
        }
        else
        {
            tower2.SetActive(false);
            tower2_off.SetActive(true);
        }
    }
}
