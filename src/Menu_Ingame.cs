/*
 * Runs the in-game pause menu: enabling it resumes time just long enough for the dialog to slide
 * in, shows the banner ad, then pauses. Each button destroys the banner. Resume and Setting snap
 * the dialog back to posOut and resume time, Replay reloads the active scene, and Exit stores 0 in
 * ScenesIDLoad before loading the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Menu_Ingame : MonoBehaviour
{
    public Button btn_Exit;
    public Button btn_Setting;
    public Button btn_Resume;
    public Button btn_Replay;
    public GameObject panel_menu;
    public GameObject panel_Setting;
    public GameObject panel_Dialog;
    /// <summary>
    /// posIn sits 20 units below the anchor and posOut 420 units below it; posOut is where the
    /// dialog is reset when the menu closes.
    /// </summary>
    private Vector2 posIn = new Vector2(0, -20);
    private Vector2 posOut = new Vector2(0, -420);
    // Use this for initialization
    void Start ()
    {      
        btn_Exit.onClick.AddListener(()=> { OnclickButtonExit(); });
        btn_Setting.onClick.AddListener(()=> { OnclickButtonSetting(); });
        btn_Replay.onClick.AddListener(()=> { OnclickButtonReplay(); });
        btn_Resume.onClick.AddListener(() => { OnclickButtonResume(); });     
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    void OnEnable()
    {
        // Time must run for the 0.3 s slide to play; the OnComplete callback then sets time to 0,
        // pausing the game while the menu is up.
        Time.timeScale = 1;
        FindObjectOfType<AndroidAdMobBanner>().JalbeTor_ShowBanner();
        panel_Dialog.transform.GetComponent<RectTransform>().DOLocalMove(posIn, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Time.timeScale = 0;
        });
    }
    void OnclickButtonResume()
    {
        FindObjectOfType<AndroidAdMobBanner>().Baner_Destroy();
        SoundManager.instance.ButtonOnclick();
        // A slide-in still running would pause time when it completes, so it is stopped first.
        panel_Dialog.GetComponent<RectTransform>().DOKill();
        panel_Dialog.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        Time.timeScale = 1;
        panel_menu.SetActive(false);

        // Control_PlayGame is checked first; when one exists, its play and x1 buttons are shown
        // again.
        if (FindObjectOfType<Control_PlayGame>())
        {
            FindObjectOfType<Control_PlayGame>().btn_play.gameObject.SetActive(true);
            FindObjectOfType<Control_PlayGame>().btn_x1.gameObject.SetActive(true);
        }    
    }
    void OnclickButtonSetting()
    {
        FindObjectOfType<AndroidAdMobBanner>().Baner_Destroy();
        SoundManager.instance.ButtonOnclick();
        Time.timeScale = 1;
        // Killing the slide here keeps its pause callback from firing after the settings panel has
        // opened.
        panel_Dialog.GetComponent<RectTransform>().DOKill();
        panel_Dialog.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        panel_menu.SetActive(false);
        panel_Setting.SetActive(true);
    }
    void OnclickButtonReplay()
    {
        FindObjectOfType<AndroidAdMobBanner>().Baner_Destroy();
        SoundManager.instance.ButtonOnclick();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1;
        panel_Dialog.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        panel_menu.SetActive(false);
    }
    void OnclickButtonExit()
    {
        Time.timeScale = 1;
        SoundManager.instance.ButtonOnclick();
        SoundManager.instance.musicSource.Stop();
        panel_Dialog.GetComponent<RectTransform>().DOAnchorPos(posOut, 0);
        PlayerPrefs.SetInt("ScenesIDLoad", 0);
        SceneManager.LoadScene("Loading");
        FindObjectOfType<AndroidAdMobBanner>().Baner_Destroy();
    }
}
