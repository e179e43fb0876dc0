/*
 * Builds and animates the achievements list. Each Achievement entry's array index is also the id
 * in its "Achi"+index claim flag, which UpdateAchi reads and AchiementItem writes. Rows are
 * spawned under panel_AchiScroll the first time the panel is enabled. Every enable then replays a
 * zoom-in, followed by the scroll panel sliding into place. Going back calls the game manager's
 * LoadAchi and swaps this panel for GameObject_parent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
[System.Serializable]
public class Achievement
{
    public string infor1;
    public string infor2;
    public string key;
    public int money;
    public int totalProgress;
}
public class Achievements : MonoBehaviour 
{
    public Button btn_Back;
    public GameObject panel_Achievements;
    public GameObject panel_Scroll;
    public GameObject panel_AchiScroll;
    public GameObject AchievementItem;
    public GameObject GameObject_parent;
    public Achievement[] achi;
    private int count=0;
    private Vector2 posIn = new Vector2(0, 0);
    private Vector2 posOutScroll = new Vector2(0, 450);
    private GameManagerBehavior gameManager;
    void Update()
    {  
    }
    void Start()
    {
        btn_Back.onClick.AddListener(() => {
            OnClickBack();
        });
        // Start requires a scene object named GameManager that carries a GameManagerBehavior,
        // which OnClickBack then uses.
        gameManager=GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }
    void OnEnable()
    {
        // The count flag limits row creation to the first enable, so reopening the panel adds no
        // duplicate rows.
        if (count == 0)
        {
            UpdateAchi();
            count++;
        }
        panel_Achievements.gameObject.transform.DOScale(1.5f, 0);
        panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posOutScroll, 0);
        panel_Achievements.gameObject.transform.DOScale(1f, 0.7f).OnComplete(() =>
        {
            panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.6f).SetEase(Ease.InOutBack);
        });
    }
    public void OnClickBack()
    {
        gameManager.LoadAchi();
        SoundManager.instance.ButtonOnclick();
        panel_Achievements.SetActive(false);
        GameObject_parent.SetActive(true);
    }
    private void UpdateAchi()
    {
        // Three passes order the rows: finished but unclaimed first, then unfinished, then claimed
        // ones whose flag is 1. An index whose flag is 0 or 1 appears exactly once.
        for (int i = 0; i < achi.Length; i++)
		{
			if(PlayerPrefs.GetInt("Achi" + i) == 0)
			{
				int current = PlayerPrefs.GetInt(achi[i].key);
		        if (current < achi[i].totalProgress)
		        {
		            continue;
		        }
		        Instantiate_itemAchi(i);
			}
		}
		for (int i = 0; i < achi.Length; i++)
		{
			if(PlayerPrefs.GetInt("Achi" + i) == 0)
			{
				int current = PlayerPrefs.GetInt(achi[i].key);
		        if (current < achi[i].totalProgress)
		        {
		            Instantiate_itemAchi(i);
		        }
			}
		}
        for (int i = 0; i < achi.Length; i++)
        {
            if (PlayerPrefs.GetInt("Achi" + i) == 1)
            {
                Instantiate_itemAchi(i);
            }
        }
    }
    public void Instantiate_itemAchi(int i)
    {
        GameObject row = ObjectPoolExtensions.Spawn(AchievementItem);
        AchiementItem item = row.GetComponent<AchiementItem>();
        item.SetValueAchi(i, achi[i].infor1, achi[i].infor2, achi[i].key, achi[i].totalProgress, achi[i].money);
        row.transform.SetParent(panel_AchiScroll.transform);
        // SetParent keeps world scale by default, so the prefab's local scale is copied back after
        // reparenting.
        row.transform.localScale = AchievementItem.transform.localScale;
    }
}
