/*
 * Offers a rewarded Unity Ads video through a free-gold button and pays 1000 Money for each
 * finished view. The button stays visible while VideoAndFace is at most twice TotalLevelDone plus
 * one. Start checks this, and Update checks it again every frame. ShowAd plays an ad only when
 * VideoAndFace is even and passes the result to AdCallbackhandler. WaitForAd freezes game time
 * while the ad is on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
public class AdManager : MonoBehaviour
{

    public UnityEngine.UI.Text Gold;
    public UnityEngine.UI.Button FreeGold;
    [SerializeField]
    private string gameID= "YOUR_UNITY_ADS_GAME_ID";
    // Use this for initialization
    void Start()
    {
        FreeGold.onClick.AddListener(() =>
        {
            ShowAd();
        });
        // Example: with TotalLevelDone 2 the limit is 5, so the button hides once VideoAndFace
        // reaches 6.
        if (PlayerPrefs.GetInt("VideoAndFace") > (((PlayerPrefs.GetInt("TotalLevelDone")) * 2) + 1))
            FreeGold.gameObject.SetActive(false);
        else
            FreeGold.gameObject.SetActive(true);
    }
    void Awake()
    {
        // Runs in Awake, before Start; the second argument turns on Unity Ads test mode.
        Advertisement.Initialize(gameID, true);
    }
    // Update is called once per frame
    void Update()
    {
        // Checked again every frame, so the button hides as soon as a rewarded view pushes the
        // counter past the limit.
        if (PlayerPrefs.GetInt("VideoAndFace") > (((PlayerPrefs.GetInt("TotalLevelDone")) * 2) + 1))
            FreeGold.gameObject.SetActive(false);
        else
            FreeGold.gameObject.SetActive(true);
    }
    public void ShowAd(string zone = "")
    {
        if (PlayerPrefs.GetInt("VideoAndFace") % 2 == 0)
        {
            // An empty zone becomes null, so IsReady and Show use the default placement.
            if (string.Equals(zone, string.Empty))
            {
                zone = null;
            }
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackhandler;

            // If no ad is ready, the click does nothing and no reward is given.
            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone, options);
                StartCoroutine(WaitForAd());
            }
        }
    }

    private void AdCallbackhandler(ShowResult result)

    {
        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished view pays: 500 Money becomes 1500 and the label is refreshed.
                // VideoAndFace also goes up by one, which flips its parity for the even check in
                // ShowAd. Skipped and failed views change nothing.
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 1000);
                Gold.text = PlayerPrefs.GetInt("Money") + "";
                PlayerPrefs.SetInt("VideoAndFace", PlayerPrefs.GetInt("VideoAndFace") + 1);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    IEnumerator WaitForAd()

    {

        // The previous time scale is kept so that it is restored after the ad, rather than forced
        // to 1.
        float currentTimeScale = Time.timeScale;

        Time.timeScale = 0f;


        // Yields one frame before polling isShowing, which gives the ad time to start.
        yield return null;


        while (Advertisement.isShowing)

            yield return null;
        Time.timeScale = currentTimeScale;

    }
}
