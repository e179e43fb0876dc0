/*
 * Handles Google Play leaderboard calls for one leaderboard ID and submits the StarLeaderBoard
 * total stored in PlayerPrefs.
 */
using UnityEngine;

public class GPPS : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Show_LeaderBoard_SignIn()
    {
        // When connected, it submits the score and opens the leaderboard 0.1 s later. Invoke calls
        // the method by name, so the string must match showLeaderBoad exactly. When not connected,
        // it only starts a connection, and the player must press again.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("StarLeaderBoard"));
            Invoke("showLeaderBoad", .1f);
        }
        else
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
    }
    public void showLeaderBoad()
    {
        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
    }
    public void SubmitScoreToLeaderBoard()
    {
        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("StarLeaderBoard"));
    }
}
