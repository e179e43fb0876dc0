/*
 * Animates the info panel in and switches between its enemy and tower tabs. Each enable snaps the
 * panel to 1.5 scale and parks the button column and the scroll area off their anchors. It then
 * zooms to normal scale over 0.7 seconds before sliding both back to the origin. Only the Off
 * buttons get click listeners; the matching On buttons are only shown or hidden to mark the open
 * tab.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Infor : MonoBehaviour {
    public Button btn_Back;
    public Button btn_EnemyOff;
    public Button btn_EnemyOn;
    public Button btn_TowerOff;
    public Button btn_TowerOn;
    public GameObject panel_Enemy;
    public GameObject panel_Tower;
    public GameObject panel_infor;
    public GameObject GameObject_parent;
    public GameObject panel_Button;
    public GameObject panel_Scroll;
    private Vector2 posIn = new Vector2(0, 0);
    /// <summary>
    /// These offsets serve only as off-screen start points for the slide-in: the button column
    /// starts 125 units left, the scroll area 450 units up.
    /// </summary>
    private Vector2 posOutButton = new Vector2(-125, 0);
    private Vector2 posOutScroll = new Vector2(0, 450);
    // Use this for initialization
    void Start () {
        btn_Back.onClick.AddListener(() => {
            OnClickBack();
        });
        btn_EnemyOff.onClick.AddListener(() => {
            OnClickEnemy();
        });
        btn_TowerOff.onClick.AddListener(() => {
            OnClickTower();
        });
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnEnable()
    {
        panel_infor.gameObject.transform.DOScale(1.5f, 0);
        panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posOutScroll, 0);
        panel_Button.GetComponent<RectTransform>().DOAnchorPos(posOutButton, 0);
        panel_infor.gameObject.transform.DOScale(1f, 0.7f).OnComplete(()=>{
            panel_Button.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.3f).SetEase(Ease.InOutBack);
            panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.6f).SetEase(Ease.InOutBack);
        });
    }
    public void OnClickBack()
    {
        panel_infor.SetActive(false);
        SoundManager.instance.ButtonOnclick();
        // Back hides this panel before reactivating GameObject_parent. OnEnable never resets the
        // tabs, so the tab state stays as it was for the next opening.
        GameObject_parent.SetActive(true);
    }
    public void OnClickEnemy()
    {
        SoundManager.instance.ButtonOnclick();
        btn_EnemyOn.gameObject.SetActive(true);
        btn_TowerOn.gameObject.SetActive(false);
        panel_Enemy.SetActive(true);
        panel_Tower.SetActive(false);
    }
    public void OnClickTower()
    {
        SoundManager.instance.ButtonOnclick();
        btn_EnemyOn.gameObject.SetActive(false);
        btn_TowerOn.gameObject.SetActive(true);
        panel_Enemy.SetActive(false);
        panel_Tower.SetActive(true);
    }
}
