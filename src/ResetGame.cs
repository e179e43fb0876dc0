/*
 * Controls a reset-confirmation dialog that slides in with DOTween when enabled and slides out on
 * either button. Back only closes the dialog and re-activates GameObject_parent. Reset wipes all
 * PlayerPrefs, writes a fixed set of starting values, saves them and reloads scene 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ResetGame : MonoBehaviour
{
    public UnityEngine.UI.Button Reset;
    public UnityEngine.UI.Button Back;

    public GameObject Panel_DialogReset;
    public GameObject Panel_Reset;
    public GameObject GameObject_parent;

    Vector3 posIn = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Off-screen position 420 units above centre, the target of every slide-out.
    /// </summary>
    Vector3 posOut = new Vector3(0.0f, 420.0f, 0.0f);
    // Use this for initialization
    void Start()
    {
        Reset.onClick.AddListener(() =>
        {
            Onclick_Reset();
        });

        Back.onClick.AddListener(() =>
        {
            Onclick_Back();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        Panel_DialogReset.transform.GetComponent<RectTransform>().DOLocalMove(posIn, 0.3f).SetEase(Ease.InOutBack);
    }
    public void Onclick_Back()
    {
        SoundManager.instance.ButtonOnclick();
        // Panel_Reset is deactivated only in OnComplete, after the 0.3 s tween, so the slide-out
        // stays visible while it plays.
        Panel_DialogReset.transform.GetComponent<RectTransform>().DOLocalMove(posOut, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Panel_Reset.SetActive(false);
        });
        GameObject_parent.SetActive(true);
    }
    public void Onclick_Reset()
    {
        SoundManager.instance.ButtonOnclick();
        
        // DeleteAll clears every key, including level stars, unlocked levels and money. The
        // starting values below must therefore be written again before Save.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Grid", 1);
        PlayerPrefs.SetInt("Vibrate", 1);
        PlayerPrefs.SetInt("FirstOnApp", 1);
        
        
        // NumberGun is stored as a string, unlike the integer settings around it.
        PlayerPrefs.SetString("NumberGun", "10000");
        PlayerPrefs.SetInt("Money", 500);
        PlayerPrefs.Save();
        Panel_DialogReset.transform.GetComponent<RectTransform>().DOLocalMove(posOut, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Panel_Reset.SetActive(false);
        });
        // Loads the first scene in the build settings, so the game restarts from the freshly reset
        // preferences.
        SceneManager.LoadScene(0);
        
    }
}
