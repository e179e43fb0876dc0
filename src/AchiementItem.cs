/*
 * Shows one achievement row and lets the player claim its reward once. SetValueAchi fills the row
 * from a progress pref and from a per-row "Achi"+id claim flag. Clicking the money button adds
 * Money to the "Money" pref and sets that flag to 1, which later SetValueAchi calls read back as
 * claimed.
 */
using UnityEngine;
using UnityEngine.UI;
public class AchiementItem : MonoBehaviour {

    public Text text_infor;
    public Text text_Money;
    public Text text_Name;
    public Button btn_Money;
    public GameObject DoneAchi;
    public GameObject Icon;
    public AudioClip PickGold;

    public string KeyPlayerpref;
    public int TargetProgress;
    public int Money;
    public int Id;
	// Use this for initialization
	void Start () {
		btn_Money.onClick.AddListener(()=>
		{
			OnClickMoney();
		});
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void SetValueAchi(int id,string infor1,string infor2,string key,int progress,int money)
	{
        KeyPlayerpref = key;
        TargetProgress = progress;
        text_Money.text = money +"$";
        Money = money;
        Id = id;
        text_Name.text = infor1;
        // Progress below the target hides both the claim button and the done marker. For example,
        // current 4 with progress 10 shows 4/10.
        int current=PlayerPrefs.GetInt(key);
        if(current < progress)
        {
            btn_Money.gameObject.SetActive(false);
            DoneAchi.SetActive(false);
			text_infor.text = infor1 + " <color=yellow>" + current + "/" + progress + "</color> " + infor2;
        }
        else 
        {
            if(PlayerPrefs.GetInt("Achi"+id)==0)
            {
                btn_Money.gameObject.SetActive(true);
                DoneAchi.SetActive(false);
            }
            else
            {
                btn_Money.gameObject.SetActive(false);
                DoneAchi.SetActive(true);
            }
            // A reached target always displays progress/progress, so a count past the target, such
            // as 12 of 10, still reads 10/10.
            text_infor.text = infor1 + " <color=yellow>" + progress + "/" + progress + "</color> " + infor2;
        }
	}
    private void OnClickMoney()
    {
        SoundManager.instance.PlaySingle(PickGold);
		PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money")+Money);
        DoneAchi.SetActive(true);
        btn_Money.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Achi" + Id, 1);
    }
}
