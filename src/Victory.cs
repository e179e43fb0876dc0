/*
 * Runs the victory screen at the end of a level. When enabled, it shows an interstitial ad,
 * submits the leaderboard total if Google Play is connected, plays the win sound and animations,
 * and updates saved progress. Each level keeps its best star count, and StarLeaderBoard grows by
 * the gain. TotalLevelDone advances only when the level just beaten was the newest one. Money is
 * awarded as the score divided by a factor that depends on the grade. The finish button counts the
 * win and loads the Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Victory : MonoBehaviour
{
    public UnityEngine.UI.Button btn_Finish;
    public GameObject panel_Victory;
    public GameObject panel_Image;
    public GameObject panel_Defeat;
    private GameManagerBehavior gameManager;
    public Animator WinAnimator;
    public Animator FIREANIMATOR, FIREANIMATORRIGHT;
    public UnityEngine.UI.Text money;
    public UnityEngine.UI.Text score;

    float takeMoney;
    // Use this for initialization
    void Start()
    {
        btn_Finish.onClick.AddListener(() =>
        {
            OnclickFinish();
        });
    }
    void Awake()
    {
        // Set in Awake, which runs before OnEnable, so gameManager is ready when OnEnable reads
        // its Score.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        FindObjectOfType<AndroidAdMobBannerInterstitial>().JalbeTor_ShowFullBanner();
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            // The submitted value is the total from before this win's stars are added below.
            SA_Singleton<GooglePlayManager>.Instance.SubmitScore("YOUR_VICTORY_LEADERBOARD_ID", PlayerPrefs.GetInt("StarLeaderBoard"));
        }

        // Restores normal time so the animations and effects driven by scaled time can run.
        Time.timeScale = 1.0f;
        panel_Defeat.SetActive(false);
        SoundManager.instance.musicSource.Stop();
        SoundManager.instance.Victory_Sound();
        
        // Example: the level had 1 star and Grade is 3, so StarLeaderBoard rises by 2 and the
        // level is saved as 3. A grade that is equal or lower changes neither value.
        if (PlayerPrefs.GetInt("Grade") > PlayerPrefs.GetInt("StarLevel_" + PlayerPrefs.GetInt("Level")))
        {
            PlayerPrefs.SetInt("StarLeaderBoard", PlayerPrefs.GetInt("StarLeaderBoard") - PlayerPrefs.GetInt("StarLevel_" + PlayerPrefs.GetInt("Level"))+ PlayerPrefs.GetInt("Grade"));
            PlayerPrefs.SetInt("StarLevel_" + PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Grade"));
        }

        // Only beating the furthest unlocked level unlocks the next one; replaying an earlier
        // level does not.
        if (PlayerPrefs.GetInt("Level") == PlayerPrefs.GetInt("TotalLevelDone"))
            PlayerPrefs.SetInt("TotalLevelDone", PlayerPrefs.GetInt("Level") + 1);

        ShowWinAnimaton();
        score.text = "SCORE : " + gameManager.Score;
        takeMoney = 0;
        switch (PlayerPrefs.GetInt("Grade"))
        {
            case 1:
                // Example: a Score of 720 gives 20 at grade 1, 25 at grade 2 after the int cast,
                // and 36 at grade 3. Any other grade awards 0 and counts no win.
                takeMoney = gameManager.Score / 36;
                PlayerPrefs.SetInt("WinEasy", PlayerPrefs.GetInt("WinEasy") + 1);
                break;
            case 2:
                takeMoney = gameManager.Score / 28;
                PlayerPrefs.SetInt("WinMedium", PlayerPrefs.GetInt("WinMedium") + 1);
                break;
            case 3:
                takeMoney = gameManager.Score / 20;
                PlayerPrefs.SetInt("WinHard", PlayerPrefs.GetInt("WinHard") + 1);
                break;
        }
        money.text = "" + (int)takeMoney;
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + (int)takeMoney);
    }
    public void OnclickFinish()
    {
        SoundManager.instance.ButtonOnclick();
        SoundManager.instance.musicSource.Stop();
        PlayerPrefs.SetInt("VictoryTimes", PlayerPrefs.GetInt("VictoryTimes") + 1);
        PlayerPrefs.SetInt("ScenesIDLoad", 0);
        SceneManager.LoadScene("Loading");
    }
    public IEnumerator FIRERUNNING()
    {
        FIREANIMATOR.SetTrigger("Running");
        FIREANIMATORRIGHT.SetTrigger("Running");
        // Both fire animators are triggered at once, and the coroutine ends after one yield.
        yield return 0;
    }
    public void ShowWinAnimaton()
    {
        WinAnimator.SetTrigger("Running");
        StartCoroutine(FIRERUNNING());
    }
}
