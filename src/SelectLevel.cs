/*
 * Drives the level-select screen and records the player's choices in PlayerPrefs. Enabling it
 * unlocks level panels up to TotalLevelDone, shows the star total and asks the scene's banner
 * component to show. A level button stores its index in Level and bounces panelStart out and back.
 * A difficulty button stores Grade, opens panel_PickGun and snaps panelStart to posOut at once.
 * Other buttons play the click sound and open the settings, info, achievement or exit panels.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SelectLevel : MonoBehaviour {

    public Button btn_Setting;
    public Button btn_Infor;
    public Button btn_Easy;
    public Button btn_Medium;
    public Button btn_Hard;
    public Button btn_Achievement;
    public Button btn_Exit;
    public Button btn_FreeGOLD;
    /// <summary>
    /// Start wires exactly twenty entries by hand, so btn_Level needs at least indices 0 to 19.
    /// Each lambda passes its own constant, so each button reports its own index.
    /// </summary>
    public Button[] btn_Level;
    /// <summary>
    /// OnEnable indexes this directly from 0 through TotalLevelDone, so it needs at least
    /// TotalLevelDone + 1 entries.
    /// </summary>
    public GameObject[] panel_Level;
    public GameObject panelStart;
    public GameObject panelMap;
    public GameObject panel_Infor;
    public GameObject panel_PickGun;
    public GameObject panel_Setting;
    public GameObject panel_Achievement;
    public GameObject Panel_Exit;

    private int level;
    public Text text_TotalStar;
    private Vector2 posIn = new Vector2(0, 0);
    /// <summary>
    /// This sits sixty units below the rest position. Level clicks tween to it and back, while
    /// difficulty clicks jump to it with zero duration.
    /// </summary>
    private Vector2 posOut = new Vector2(0f, -60);
    private float duration = 0.4f;
    // Use this for initialization
    void Start () {
           
        btn_Easy.onClick.AddListener(() => {
             OnclickButtonEasy();
        });
        btn_Medium.onClick.AddListener(() => {
            OnclickButtonMedium();
        });
        btn_Hard.onClick.AddListener(() => {
            OnclickButtonHard();
        });
        btn_Setting.onClick.AddListener(() => {
            OnclickButtonSetting();
        });
        btn_Exit.onClick.AddListener(() => {
            OnClickExit(); });
        btn_Level[0].onClick.AddListener(() => { OnclickButtonLevel(0); });
        btn_Level[1].onClick.AddListener(() => { OnclickButtonLevel(1); });
        btn_Level[2].onClick.AddListener(() => { OnclickButtonLevel(2); });
        btn_Level[3].onClick.AddListener(() => { OnclickButtonLevel(3); });
        btn_Level[4].onClick.AddListener(() => { OnclickButtonLevel(4); });
        btn_Level[5].onClick.AddListener(() => { OnclickButtonLevel(5); });
        btn_Level[6].onClick.AddListener(() => { OnclickButtonLevel(6); });
        btn_Level[7].onClick.AddListener(() => { OnclickButtonLevel(7); });
        btn_Level[8].onClick.AddListener(() => { OnclickButtonLevel(8); });
        btn_Level[9].onClick.AddListener(() => { OnclickButtonLevel(9); });
        btn_Level[10].onClick.AddListener(() => { OnclickButtonLevel(10); });
        btn_Level[11].onClick.AddListener(() => { OnclickButtonLevel(11); });
        btn_Level[12].onClick.AddListener(() => { OnclickButtonLevel(12); });
        btn_Level[13].onClick.AddListener(() => { OnclickButtonLevel(13); });
        btn_Level[14].onClick.AddListener(() => { OnclickButtonLevel(14); });
        btn_Level[15].onClick.AddListener(() => { OnclickButtonLevel(15); });
        btn_Level[16].onClick.AddListener(() => { OnclickButtonLevel(16); });
        btn_Level[17].onClick.AddListener(() => { OnclickButtonLevel(17); });
        btn_Level[18].onClick.AddListener(() => { OnclickButtonLevel(18); });
        btn_Level[19].onClick.AddListener(() => { OnclickButtonLevel(19); });
        btn_Infor.onClick.AddListener(() => { OnclickButtonInfor(); });
        btn_Achievement.onClick.AddListener(() => { OnclickButtonAchievement(); });
        btn_FreeGOLD.onClick.AddListener(() => { OnclickFreeGold(); });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        // The bound is inclusive, so one more panel opens than the number of finished levels.
        // TotalLevelDone 2 activates panels 0, 1 and 2, and 0 still opens the first. This loop
        // only activates panels, so ones opened earlier stay open.
        for (int i = 0; i <= PlayerPrefs.GetInt("TotalLevelDone"); i++)
        {
            panel_Level[i].gameObject.SetActive(true);
        }
        text_TotalStar.text = "X " + PlayerPrefs.GetInt("StarLeaderBoard");
        // FindObjectOfType needs an active object of that type in the scene when this screen is
        // enabled. An integer flag pref is then set to 1.
        FindObjectOfType<AndroidAdMobBanner>().JalbeTor_ShowBanner();
        PlayerPrefs.SetInt("Admob", 1);
    }

    /// <summary>
    /// Setting
    /// </summary>
    private void OnclickButtonSetting()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Setting.SetActive(true);
    }
    private void OnclickButtonInfor()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Infor.SetActive(true);
    }
    private void OnclickButtonLevel(int index)
    {
        SoundManager.instance.ButtonOnclick();
        // The out tween uses OutBack easing, and on completion the back tween returns panelStart
        // to posIn, about 0.8 seconds in all. The Level pref is written immediately, before either
        // tween ends.
        panelStart.GetComponent<RectTransform>().DOAnchorPos(posOut, duration).SetEase(Ease.OutBack).OnComplete(() =>
        {
            panelStart.GetComponent<RectTransform>().DOAnchorPos(posIn, duration).SetEase(Ease.OutBack);
        });
        PlayerPrefs.SetInt("Level", index);
    }
    private void OnclickButtonEasy()
    {
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(true);
        panelStart.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        // Grade holds 1, 2 or 3 for easy, medium and hard. The three difficulty handlers differ
        // only in this value.
        PlayerPrefs.SetInt("Grade", 1);
    }
    private void OnclickButtonMedium()
    {
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(true);
        panelStart.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        PlayerPrefs.SetInt("Grade", 2);
    }
    private void OnclickButtonHard()
    {
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(true);
        panelStart.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        PlayerPrefs.SetInt("Grade", 3);
    }
    /// <summary>
    /// Achievement
    /// </summary>
    private void OnclickButtonAchievement()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Achievement.SetActive(true);
    }
    private void Back_Escape()
    {
        Panel_Exit.SetActive(true);
    }
    private void OnClickExit()
    {
        SoundManager.instance.ButtonOnclick();
        Panel_Exit.SetActive(true);
    }

    private void OnclickFreeGold()
    {
        SoundManager.instance.ButtonOnclick();
    }
}
