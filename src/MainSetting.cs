/*
 * Drives a settings panel whose music, sound, vibration and grid choices are stored as PlayerPrefs
 * integers and shown by toggling the visibility of each "On" button. OnEnable reads the saved
 * values into the buttons. When gameManager.scenesValue is non-zero it resumes time so the
 * slide-in tweens can play, then pauses again once the borders settle. Each toggle handler plays a
 * click sound, flips its button and writes the new value. Back finishes any running slide, resumes
 * time, saves PlayerPrefs and returns to GameObject_parent, while Reset opens panel_Reset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainSetting : MonoBehaviour
{
    
    public Button btn_MusicOn;
    public Button btn_MusicOff;
    public Button btn_SoundOn;
    public Button btn_SoundOff;
    public Button btn_Back;
    public Button btn_Reset;
    public Button btn_VibrateOff;
    public Button btn_VibrateOn;
	public Button btn_GridOn;
	public Button btn_GridOff;
	public Button btn_AlwayOn;
	public Button btn_AlwayOff;
    public GameObject panel_Setting;
    public GameObject panel_Reset;
    public GameObject panel_Button;
    public GameObject border_Left;
    public GameObject border_Right;
	public GameObject GridMap;
    public GameObject GameObject_parent;
    private GameManagerBehavior gameManager;
    /// <summary>
    /// posIn is the resting anchor for the button panel and the borders; posOutButton places the
    /// button panel 420 units above it, where every opening slide starts.
    /// </summary>
    private Vector2 posIn = new Vector2(0, 0);
    private Vector2 posOutButton = new Vector2(0, 420);
    // Use this for initialization
    void Start()
    {
        btn_Back.onClick.AddListener(() => { OnclickBack(); });
        // On buttons pass 1 and Off buttons pass 0; each handler treats 1 as a click on the
        // visible On button, so 1 switches the setting off.
        btn_MusicOn.onClick.AddListener(() => { OnclickMusic(1); });
        btn_MusicOff.onClick.AddListener(() => { OnclickMusic(0); });
        btn_SoundOn.onClick.AddListener(() => { OnclickSound(1); });
        btn_SoundOff.onClick.AddListener(() => { OnclickSound(0); });
        btn_VibrateOn.onClick.AddListener(() => { OnclickVibrate(1); });
        btn_VibrateOff.onClick.AddListener(() => { OnclickVibrate(0); });
		btn_GridOn.onClick.AddListener(() => { OnclickGrid(1); });
		btn_GridOff.onClick.AddListener(() => { OnclickGrid(0); });
		btn_AlwayOn.onClick.AddListener(() => { OnclickAlway(1); });
		btn_AlwayOff.onClick.AddListener(() => { OnclickAlway(0); });
        btn_Reset.onClick.AddListener(() => { OnclickReset(); });
    }
    /// <summary>
    /// Runs in Awake, so gameManager is set before the first OnEnable reads scenesValue; it throws
    /// if no object named GameManager exists.
    /// </summary>
    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        // An absent key reads as 0, so Music, Sound, Grid and Vibrate all show as off until a
        // value is stored.
        if(PlayerPrefs.GetInt("Music") == 1)
        {
            btn_MusicOn.gameObject.SetActive(true);
        }
        else
        {
            btn_MusicOn.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btn_SoundOn.gameObject.SetActive(true);
        }
        else
        {
            btn_SoundOn.gameObject.SetActive(false);
        }
		// Grid has three states: 0 hides both on-buttons, 1 shows btn_GridOn and 2 shows
		// btn_AlwayOn, so at most one of them is visible; any other value leaves both as they
		// were.
		if (PlayerPrefs.GetInt("Grid") == 1)
		{
			btn_GridOn.gameObject.SetActive(true);
			btn_AlwayOn.gameObject.SetActive(false);
		}else if (PlayerPrefs.GetInt("Grid") == 0)
		{
			btn_GridOn.gameObject.SetActive(false);
			btn_AlwayOn.gameObject.SetActive(false);
		}else if (PlayerPrefs.GetInt("Grid") == 2)
		{
			btn_GridOn.gameObject.SetActive(false);
			btn_AlwayOn.gameObject.SetActive(true);
		}
        if (PlayerPrefs.GetInt("Vibrate") == 1)
        {
            btn_VibrateOn.gameObject.SetActive(true);
        }
        else
        {
            btn_VibrateOn.gameObject.SetActive(false);
        }
        // These tweens run on scaled time, so time is resumed first in a level; otherwise a paused
        // game would freeze the slide.
        if (gameManager.scenesValue != 0)
        {
            Time.timeScale = 1;
        }
        // The zero-duration tweens snap the panel above the screen and push the borders 115 units
        // outward, so every opening starts from the same place.
        panel_Button.GetComponent<RectTransform>().DOAnchorPos(posOutButton, 0);
        border_Right.GetComponent<RectTransform>().DOAnchorPos(new Vector2(115, 0), 0);
        border_Left.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-115, 0), 0);
        // The borders close only after the 0.6 s panel slide, and time is paused again only when
        // the left border finishes, about 0.7 s after enabling.
        panel_Button.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.6f).SetEase(Ease.InOutBack).OnComplete(() => 
        {
            border_Right.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.1f);
            border_Left.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.1f).OnComplete(() =>
            {
                if (gameManager.scenesValue != 0)
                {
                    Time.timeScale = 0;
                }
            });
        });   
    }
    /// <summary>
    /// Turning off hides the on-button, stores 0 and stops playback. Turning on restarts SoundMap
    /// when scenesValue is 0 and SoundLevel otherwise.
    /// </summary>
    void OnclickMusic(int index)
    {
        SoundManager.instance.ButtonOnclick();
        if (index == 1)
        {
            btn_MusicOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Music", 0);
            SoundManager.instance.musicSource.Stop();
        }
        else
        {
            btn_MusicOn.gameObject.SetActive(true);
            if(gameManager.scenesValue == 0)
            {
                SoundManager.instance.musicSource.clip = gameManager.SoundMap;
                SoundManager.instance.musicSource.Play();
            }
            else
            {
                SoundManager.instance.musicSource.clip = gameManager.SoundLevel;
                SoundManager.instance.musicSource.Play();
            }
            PlayerPrefs.SetInt("Music", 1);
        }
    }
    void OnclickSound(int index)
    {
        SoundManager.instance.ButtonOnclick();
        if (index == 1)
        {
            btn_SoundOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            btn_SoundOn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }
    }
	/// <summary>
	/// From on, this stores 0. From off, it stores 1, hides btn_AlwayOn and hides GridMap, since
	/// GridMap is only switched on by the always state.
	/// </summary>
	void OnclickGrid(int index)
	{
		SoundManager.instance.OnClick_btnScroll();
		if (index == 1)
		{
			btn_GridOn.gameObject.SetActive(false);
			PlayerPrefs.SetInt("Grid", 0);
		}
		else
		{
			btn_GridOn.gameObject.SetActive(true);
			PlayerPrefs.SetInt("Grid", 1);

			btn_AlwayOn.gameObject.SetActive(false);
			if(null != GridMap)
				GridMap.SetActive (false);
		}
	}
    void OnclickVibrate(int index)
    {
        SoundManager.instance.ButtonOnclick();
        if (index == 1)
        {
            btn_VibrateOn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Vibrate", 0);
        }
        else
        {
            btn_VibrateOn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Vibrate", 1);
            // Switching vibration on also vibrates the device once straight away.
            Handheld.Vibrate();
        }
    }
	/// <summary>
	/// This handles the third Grid state. Off stores 0 and hides GridMap. On stores 2, shows
	/// GridMap and hides btn_GridOn, so the two on-buttons never show together. GridMap is skipped
	/// when unassigned.
	/// </summary>
	void OnclickAlway(int index)
	{
		SoundManager.instance.OnClick_btnScroll();
		if (index == 1)
		{
			btn_AlwayOn.gameObject.SetActive(false);
			PlayerPrefs.SetInt("Grid", 0);

			if(null != GridMap)
				GridMap.SetActive (false);
		}
		else
		{
			btn_AlwayOn.gameObject.SetActive(true);
			btn_GridOn.gameObject.SetActive(false);
			
			PlayerPrefs.SetInt("Grid", 2);
			if(null != GridMap)
				GridMap.SetActive (true);
		}
	}
    /// <summary>
    /// Within this class, PlayerPrefs are written to disk only here, after which the settings panel
    /// hides and GameObject_parent reappears.
    /// </summary>
    void OnclickBack()
    {
        SoundManager.instance.ButtonOnclick();
        // A slide still running is finished first, so its re-pause comes before the resume below.
        panel_Button.GetComponent<RectTransform>().DOKill(true);
        border_Left.GetComponent<RectTransform>().DOKill(true);
        if (gameManager.scenesValue != 0)
        {
            Time.timeScale = 1;
        }
        panel_Setting.SetActive(false);
        PlayerPrefs.Save();
        GameObject_parent.SetActive(true);
    }
    /// <summary>
    /// Finishes any running slide and resumes time like Back, but leaves the settings panel open
    /// under panel_Reset and does not save.
    /// </summary>
    void OnclickReset()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Button.GetComponent<RectTransform>().DOKill(true);
        border_Left.GetComponent<RectTransform>().DOKill(true);
        if (gameManager.scenesValue != 0)
        {
            Time.timeScale = 1;
        }
        panel_Reset.SetActive(true);
    }
}
