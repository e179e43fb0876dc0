/*
 * Manages a loadout screen with five weapon slots held in gun_Number, where 0 means empty and 1 to
 * 10 name a weapon. OnEnable decodes the saved NumberGun string into the slots, lights each chosen
 * weapon's gun_War icon and growLight, and fills empty slots with the markers gun_War[10..13]. It
 * also unlocks the weapons listed in the Bought string. OnclickGunMain and DelGunWar add and
 * remove slot entries and rebuild the markers through Count0. OnclickBuy spends Money to unlock a
 * weapon, and OnClickPlay encodes the slots back into NumberGun before loading the Loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class PickGun : MonoBehaviour
{

    public Button btn_Back;
    public Button btn_Play;
    public Button btn_FreeGOLD;
    public GameObject panel_PickGun;
    public GameObject panel_Button;
    public GameObject panel_Scroll;
    public GameObject panel_Warning;
    public GameObject GameObject_parent;
    public Button[] gun_Main;
    public Button[] btn_Buy;
    public GameObject[] gun_War;
    public GameObject[] growLight;
    public int[] gun_Number;
    public string NumberGun;
    public string GunBought;
    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null until the first Start has run.
    /// </summary>
    public static PickGun instance;
    public Text money;
    public AudioClip PickGoldSound;
    public AudioClip DontClick_sound;
    /// <summary>
    /// posOutButton starts the button panel 105 units below its rest position, and posOutScroll
    /// starts the scroll 450 units above its rest position.
    /// </summary>
    private Vector2 posIn = new Vector2(0, 0);
    private Vector2 posOutButton = new Vector2(0, -105);
    private Vector2 posOutScroll = new Vector2(0, 450);
    // Use this for initialization
    void Start()
    {  
        instance = this;
        btn_Back.onClick.AddListener(() => { OnClickBack(); });
        btn_Play.onClick.AddListener(() => { OnClickPlay(); });
        // gun_Main[i] selects weapon i + 1, and btn_Buy[i] unlocks gun_Main[i + 1], so gun_Main[0]
        // has no buy button.
        gun_Main[0].onClick.AddListener(() => { OnclickGunMain(0); });
        gun_Main[1].onClick.AddListener(() => { OnclickGunMain(1); });
        gun_Main[2].onClick.AddListener(() => { OnclickGunMain(2); });
        gun_Main[3].onClick.AddListener(() => { OnclickGunMain(3); });
        gun_Main[4].onClick.AddListener(() => { OnclickGunMain(4); });
        gun_Main[5].onClick.AddListener(() => { OnclickGunMain(5); });
        gun_Main[6].onClick.AddListener(() => { OnclickGunMain(6); });
        gun_Main[7].onClick.AddListener(() => { OnclickGunMain(7); });
        gun_Main[8].onClick.AddListener(() => { OnclickGunMain(8); });
        gun_Main[9].onClick.AddListener(() => { OnclickGunMain(9); });
        btn_Buy[0].onClick.AddListener(() => { OnclickBuy(0); });
        btn_Buy[1].onClick.AddListener(() => { OnclickBuy(1); });
        btn_Buy[2].onClick.AddListener(() => { OnclickBuy(2); });
        btn_Buy[3].onClick.AddListener(() => { OnclickBuy(3); });
        btn_Buy[4].onClick.AddListener(() => { OnclickBuy(4); });
        btn_Buy[5].onClick.AddListener(() => { OnclickBuy(5); });
        btn_Buy[6].onClick.AddListener(() => { OnclickBuy(6); });
        btn_Buy[7].onClick.AddListener(() => { OnclickBuy(7); });
        btn_Buy[8].onClick.AddListener(() => { OnclickBuy(8); });
    }
   
    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {      
        // The panel starts at 1.2 scale and shrinks to 1 over 0.5 s; only then do the button panel
        // and the scroll slide in.
        panel_PickGun.gameObject.transform.DOScale(1.2f, 0);
        panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posOutScroll, 0);
        panel_Button.GetComponent<RectTransform>().DOAnchorPos(posOutButton, 0);  
        panel_PickGun.gameObject.transform.DOScale(1, 0.5f).OnComplete(() =>
        {
            panel_Button.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.3f);
            panel_Scroll.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.6f).SetEase(Ease.InOutBack);
        });
        // NumberGun must hold at least five characters, one per slot: a digit or 'a' for weapon
        // 10. For example, "30a00" gives slots 3, 0, 10, 0, 0.
        NumberGun = PlayerPrefs.GetString("NumberGun");
        money.text = PlayerPrefs.GetInt("Money") + "$";
        int count0 = 10;    
        // Icons 0 to 9 belong to weapons and 10 to 13 are empty-slot markers; all fourteen are
        // hidden before being rebuilt.
        for (int j = 0; j < 14; j++)
        {
            gun_War[j].SetActive(false);
        }
        // Glows of picks that were never played go too; the saved weapons light theirs below.
        for (int j = 0; j < growLight.Length; j++)
        {
            growLight[j].SetActive(false);
        }
        for (int i = 0; i < 5; i++)
        {
            if(NumberGun[i] == 'a')
            {
                gun_Number[i] = 10;
            }
            else
            {
                gun_Number[i] = int.Parse(NumberGun[i] + "");
            }     
            // Each empty slot shows the next marker from index 10. With "30a00", markers 10, 11
            // and 12 appear, while weapons 3 and 10 light gun_War[2] and gun_War[9].
            if (gun_Number[i] == 0)
            {
                gun_War[count0].SetActive(true);
                count0++;
            }
            else
            {
                gun_War[gun_Number[i] - 1].SetActive(true);
                growLight[gun_Number[i] - 1].SetActive(true);
            }
        }
        // Bought holds one digit per purchase; digit d shows gun_Main[d] and hides btn_Buy[d - 1],
        // so "14" unlocks gun_Main[1] and gun_Main[4].
        GunBought = PlayerPrefs.GetString("Bought");
        for (int j = 0; j < GunBought.Length; j++)
        {
            gun_Main[int.Parse(GunBought[j] + "")].gameObject.SetActive(true);
            btn_Buy[int.Parse(GunBought[j] + "") - 1].gameObject.SetActive(false);
        }
    }
    void OnClickBack()
    {
        SoundManager.instance.ButtonOnclick();
        panel_PickGun.SetActive(false);
        GameObject_parent.SetActive(true);
    }
    void OnClickPlay()
    {        
        SoundManager.instance.ButtonOnclick();
        FindObjectOfType<AndroidAdMobBanner>().Baner_Destroy();
        // Encodes the slots back into the NumberGun format, writing 'a' for 10 so each slot stays
        // one character; slots 3, 0, 10, 0, 0 become "30a00".
        string NUMBER = string.Empty;
        for (int i = 0; i < 5; i++)
        {
            if (gun_Number[i] == 10)
            {
                NUMBER += "a";
            }
            else
            {
                NUMBER += gun_Number[i].ToString();
            }
        }
        PlayerPrefs.SetString("NumberGun", NUMBER);
        PlayerPrefs.Save();
        // The next level is Level + 1, stored in ScenesIDLoad before the Loading scene opens.
        PlayerPrefs.SetInt("ScenesIDLoad", PlayerPrefs.GetInt("Level") + 1);   
        SoundManager.instance.musicSource.Stop();
        SceneManager.LoadScene("Loading");
    }
    /// <summary>
    /// Puts weapon index + 1 in the first empty slot and shows its icon and glow. With no empty
    /// slot, or when the weapon is already slotted, it only shows panel_Warning.
    /// </summary>
    void OnclickGunMain(int index)
    {
        SoundManager.instance.ButtonOnclick();
        int emptySlots = Count0();
        if (emptySlots == 0)
        {
            panel_Warning.SetActive(true);
        }
        else
        {
            bool check = true;
            for (int j = 0; j < 5; j++)
            {
                // A weapon already in a slot is not added twice; emptySlots is raised so the marker
                // count below stays the same.
                if (gun_Number[j] == index + 1)
                {
                    emptySlots++;
                    check = false;
                    panel_Warning.SetActive(true);
                    break;
                }
            }
            for (int j = 0; j < 5; j++)
            {
                if (check)
                {
                    if (gun_Number[j] == 0)
                    {
                        gun_Number[j] = index + 1;
                        gun_War[index].SetActive(true);
                        growLight[index].SetActive(true);
                        break;
                    }
                }
            }
            // Markers are rebuilt from scratch. With three empty slots, picking a new weapon
            // leaves markers 10 and 11; picking a duplicate raises emptySlots to 4 and keeps 10,
            // 11 and 12.
            for (int j = 10; j <= 13; j++)
            {
                gun_War[j].SetActive(false);
            }
            int count0 = 10;
            // After a fill there are emptySlots-1 empty slots left, so that many markers are shown
            // again from index 10.
            for (int j = 0; j < emptySlots - 1; j++)
            {
                gun_War[count0].SetActive(true);
                count0++;
            }
        }
    }
    /// <summary>
    /// Counts slots holding 0; DelGunWar's marker loop calls it again on every pass.
    /// </summary>
    public int Count0()
    {
        int count = 0;
        for (int j = 0; j < 5; j++)
        {
            if (gun_Number[j] == 0)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Removes weapon index + 1: it hides the icon and glow, clears the first slot holding that
    /// weapon and redraws one marker per empty slot. A weapon in no slot only has its icon and glow
    /// hidden.
    /// </summary>
    public void DelGunWar(int index)
    {
        gun_War[index].SetActive(false);
        growLight[index].SetActive(false);
        for (int j = 0; j < 5; j++)
        {
            if (gun_Number[j] == index + 1)
            {
                gun_Number[j] = 0;
                break;
            }
        }
        for (int j = 10; j <= 13; j++)
        {
            gun_War[j].SetActive(false);
        }
        int count0 = 10;
        for (int j = 0; j < Count0(); j++)
        {
            gun_War[count0].SetActive(true);
            count0++;
        }
    }
    void OnclickBuy(int index)
    {
        // The price comes from the button label minus its last character, so "500$" gives 500; a
        // label that does not parse throws FormatException.
        string label = btn_Buy[index].GetComponentInChildren<Text>().text;
        label = label.Remove(label.Length - 1);
        int price = int.Parse(label);
        if (price <= PlayerPrefs.GetInt("Money"))
        {
            // Unlocks gun_Main[index + 1], deducts the price and appends index + 1 to Bought,
            // which OnEnable reads back; the Money text is refreshed from the stored value.
            btn_Buy[index].gameObject.SetActive(false);
            gun_Main[index + 1].gameObject.SetActive(true);
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - price);
            money.text = PlayerPrefs.GetInt("Money") + "$";
            PlayerPrefs.SetString("Bought", PlayerPrefs.GetString("Bought") + (index + 1).ToString());
            SoundManager.instance.PlaySingle(PickGoldSound);
        }
        else
        {
            // With too little money nothing is stored and only the refusal sound plays.
            SoundManager.instance.PlaySingle(DontClick_sound);
        }
    }
    void OnclickFreeGold()
    {
    }
}
