/*
 * Controls a warning dialog that changes no saved data. When enabled, the panel slides in from 420
 * units above. Both Reset and Back do the same thing: they play the click sound, slide the panel
 * back out, deactivate Panel_Warning once the 0.3 s tween ends and re-activate GameObject_parent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Warning : MonoBehaviour
{
    public UnityEngine.UI.Button Reset;
    public UnityEngine.UI.Button Back;

    public GameObject Panel_DialogWarning;
    public GameObject Panel_Warning;
    public GameObject GameObject_parent;

    Vector3 posIn = new Vector3(0.0f, 0.0f, 0.0f);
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
        Panel_DialogWarning.transform.GetComponent<RectTransform>().DOLocalMove(posIn, 0.3f).SetEase(Ease.InOutBack);
    }
    public void Onclick_Back()
    {
        SoundManager.instance.ButtonOnclick();
        Panel_DialogWarning.transform.GetComponent<RectTransform>().DOLocalMove(posOut, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Panel_Warning.SetActive(false);
        });
        // GameObject_parent is re-activated at once, while Panel_Warning is hidden only when the
        // tween finishes.
        GameObject_parent.SetActive(true);
    }
    public void Onclick_Reset()
    {
        SoundManager.instance.ButtonOnclick();
        Panel_DialogWarning.transform.GetComponent<RectTransform>().DOLocalMove(posOut, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Panel_Warning.SetActive(false);
        });
        GameObject_parent.SetActive(true);
    }
}
