/*
 * Runs the in-game speed controls and shows the guns chosen for this play. The buttons set
 * Time.timeScale to 0, 1 or 2 and swap which of btn_x1 and btn_play is visible, so the visible one
 * offers the way back to normal speed. On enable, the first five characters of the NumberGun pref
 * each select a gun object to activate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Control_PlayGame : MonoBehaviour {

    public Button btn_x2;
    public Button btn_x1;
    public Button btn_pause;
    public Button btn_play;
    public Button btn_Setting;
    public GameObject panel_Setting;
    public GameObject[] Gun_play ;
    // Use this for initialization
    void Start () {

        btn_x2.onClick.AddListener(() => {
         OnclickButtonX2();
        });
        btn_x1.onClick.AddListener(() => {
            OnclickButtonX1();
        });
        btn_pause.onClick.AddListener(() => {
            OnclickButtonPause();
        });
        btn_play.onClick.AddListener(() => {
           OnclickButtonPlay();
        });
        btn_Setting.onClick.AddListener(() => {
            OnclickButtonSetting();
        });
    }

    // Update is called once per frame
    void Update () {
		
	}
    void OnEnable()
    {
       string number = PlayerPrefs.GetString("NumberGun");
        int gunNumber;
        // Each of the five characters is a digit or 'a', which is read as 10. A 0 leaves that slot
        // empty, and gun n activates Gun_play[n-1]. For "a3000" this activates Gun_play[9] and
        // Gun_play[2]. The string needs at least five characters, and any other character makes
        // int.Parse throw.
        for(int i = 0 ; i <5;i++)
        {
            if (number[i].Equals('a'))
            {
                gunNumber = 10;
            }
            else
            {
                gunNumber = int.Parse(number[i] + string.Empty);
            }
            if(gunNumber!=0)
            {
                Gun_play[gunNumber - 1].SetActive(true);
            }
        }
    }
    private void OnclickButtonX2()
    {
        SoundManager.instance.ButtonOnclick();
        btn_x1.gameObject.SetActive(true);
        btn_play.gameObject.SetActive(false);
        Time.timeScale = 2;
    }
    private void OnclickButtonX1()
    {
        SoundManager.instance.ButtonOnclick();
        btn_x1.gameObject.SetActive(false);
        btn_play.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    private void OnclickButtonPause()
    {
        SoundManager.instance.ButtonOnclick();
        btn_play.gameObject.SetActive(true);
        btn_x1.gameObject.SetActive(false);
        Time.timeScale = 0;
    }
    private void OnclickButtonPlay()
    {
        SoundManager.instance.ButtonOnclick();
        btn_play.gameObject.SetActive(false);
        btn_x1.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    private void OnclickButtonSetting()
    {
        SoundManager.instance.ButtonOnclick();
        panel_Setting.SetActive(true);
        // Opening settings resets the speed to 1 without changing which speed button is shown.
        Time.timeScale = 1;
    }
}
