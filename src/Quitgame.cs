/*
 * Shows a quit confirmation dialog that swaps the banner ad for a full-screen ad on opening. The
 * Admob PlayerPrefs key holds 0 while the dialog is open and 1 after Back or Escape. Back restores
 * the banner and slides the dialog out before disabling Panel_Quit. Quit calls Application.Quit.
 * Escape restores the banner and the Admob value but leaves the dialog open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Quitgame : MonoBehaviour
{
    public Button Quit;
    public Button Back;
    public GameObject Panel_DialogQuit;
    public GameObject Panel_Quit;
    public GameObject GameObject_parent;
    private Vector3 posIn = new Vector3(0, 0, 0);
    private Vector3 posOut = new Vector3(0, 420, 0);
    // Use this for initialization
    void Start()
    {
        Quit.onClick.AddListener(()=> { Onclick_Quit(); });
        Back.onClick.AddListener(()=> { Onclick_Back(); });    
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClick();
        }
    }
    void OnEnable()
    {
        FindObjectOfType<AndroidAdMobBanner>().Baner_Destroy();
        PlayerPrefs.SetInt("Admob", 0);
        FindObjectOfType<AndroidAdMobBannerInterstitial>().JalbeTor_ShowFullBanner();
        Panel_DialogQuit.transform.GetComponent<RectTransform>().DOLocalMove(posIn, 0.3f).SetEase(Ease.InOutBack);
    }
    public void Onclick_Back()
    {
        FindObjectOfType<AndroidAdMobBanner>().JalbeTor_ShowBanner();
        PlayerPrefs.SetInt("Admob", 1);
        SoundManager.instance.ButtonOnclick();
        // GameObject_parent reappears at once, while Panel_Quit is disabled only after the 0.3 s
        // slide to posOut ends.
        Panel_DialogQuit.transform.GetComponent<RectTransform>().DOLocalMove(posOut, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Panel_Quit.SetActive(false);
        });
        GameObject_parent.SetActive(true);
    }
    public void Onclick_Quit()
    {
        SoundManager.instance.ButtonOnclick();
        Application.Quit();
        GameObject_parent.SetActive(true);
    }
    void OnClick()
    {
        FindObjectOfType<AndroidAdMobBanner>().JalbeTor_ShowBanner();
        PlayerPrefs.SetInt("Admob", 1);
    }
}
