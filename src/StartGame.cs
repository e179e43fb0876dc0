/*
 * Animates the title panel into place at start and wires up the three title buttons. Start slides
 * the panel upward off screen and activates the map panel only after that tween completes. More
 * only plays its click sound, and Setting does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class StartGame : MonoBehaviour
{
    public GameObject panelStart;
    public GameObject panelMap;
    public bool tmp;

    public UnityEngine.UI.Button btn_Start;
    public UnityEngine.UI.Button btn_More;
    public UnityEngine.UI.Button btn_Setting;

    Vector2 posIn = new Vector2(0f, 0f);
    /// <summary>
    /// posOut is 350 units above posIn. Both are anchored positions, tweened by DOAnchorPos over
    /// one second with an OutBack ease.
    /// </summary>
    Vector2 posOut = new Vector2(0f, 350f);
    float duration = 1f;

    // Use this for initialization
    void Start()
    {
        LoadButton();
        btn_Start.onClick.AddListener(() =>
        {
            OnclickButtonStart();
        });
        btn_More.onClick.AddListener(() =>
        {
            OnclickButtonMore();
        });
        btn_Setting.onClick.AddListener(() =>
        {
            OnclickButtonSetting();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadButton()
    {
        panelStart.GetComponent<RectTransform>().DOAnchorPos(posIn, duration, false).SetEase(Ease.OutBack);
    }
    void OnclickButtonStart()
    {
        // The clip comes from an AudioSource on the button itself, so the button needs one with a
        // clip assigned.
        AudioSource source = btn_Start.GetComponent<AudioSource>();
        source.PlayOneShot(source.clip);

        // panelMap is activated in OnComplete, once the one-second slide-out has finished.
        panelStart.GetComponent<RectTransform>().DOAnchorPos(posOut, duration, false).SetEase(Ease.OutBack).OnComplete(()=> {
            panelMap.SetActive(true);
        });
        
    }
    void OnclickButtonMore()
    {
        AudioSource source = btn_More.GetComponent<AudioSource>();
        source.PlayOneShot(source.clip);
    }
    void OnclickButtonSetting()
    {
    }
}
