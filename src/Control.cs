/*
 * Tower controller for the map's spots. tower, towerUI and tower_gun are parallel arrays indexed
 * by spot, and index holds the selected spot. PlaceTower clicks set index, and the pointer-down
 * handlers call UpLevel and Sell_gun. These spend or refund gameManager.Gold, spawn or recycle
 * towers, and update the upgrade and sell button labels. countTower selects which prefab_Tower
 * entry gets built. Update enables btn_DoneUp only while the selected tower can be upgraded. Other
 * scripts reach this class through the static instance, which is set in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class Control : MonoBehaviour {

    public GameObject[] tower;
    public GameObject[] towerUI;
    public GameObject[] tower_gun;
    public GameObject[] prefab_Tower;
    public GameObject prefab_ChooseTower;
    private GameManagerBehavior gameManager;
    public Button btn_Uplevel;
    public Button btn_Sell;
    public Button btn_DoneUp;
    public Button btn_DoneSell;
    public GameObject panel_control;
    public GameObject choose_Tower;
    public GameObject panel_ControlParent;
    /// <summary>
    /// Selected spot, or -1 for none. Update skips the upgrade check while it is -1.
    /// </summary>
    public int index = -1;
    /// <summary>
    /// Position in prefab_Tower of the tower type to build. It starts at -1, so it must be set
    /// before canPlaceTower or Sell_gun index prefab_Tower with it.
    /// </summary>
    public int countTower = -1;
    public static Control instance;
    /// <summary>
    /// True while the upgrade and sell panel is open. PlaceTower reads it to decide whether a click
    /// opens or closes the panel.
    /// </summary>
    public bool delPrefabUpSell;
    Vector2 posOut = new Vector2(0, 0);
    // Use this for initialization
    void Start () {
        instance = this;
        gameManager =
                GameObject.Find ("GameManager").GetComponent<GameManagerBehavior>();
    }

    // Update is called once per frame
    void Update () {
        if (index != -1)
        {
            if (canUpgradeTower()) {
                btn_DoneUp.gameObject.SetActive (true);
            } else {
                btn_DoneUp.gameObject.SetActive (false);
            }
        }
    }

    public bool canPlaceTower()
    {
        // Placement needs an empty spot and at least the level-0 cost of the chosen prefab. For
        // example, cost 100 with 100 gold passes.
        int cost = prefab_Tower[countTower].GetComponent<TowerData>().levels[0].cost;
        return tower_gun[index] == null && gameManager.Gold >= cost;
    }

    public void UpLevel()
	{
        // Building takes priority. An empty spot with enough gold gets a new tower; otherwise an
        // existing tower is upgraded if its next level is affordable.
        if (canPlaceTower()) {
            SoundManager.instance.BuildGunSound();
            tower_gun [index] = prefab_Tower [countTower].Spawn (tower [index].transform.position, Quaternion.identity);
            // The new tower's CurrentLevel.cost is charged, and the label then shows the price of
            // its next level.
            gameManager.Gold -= tower_gun [index].GetComponent<TowerData> ().CurrentLevel.cost;
            btn_Uplevel.GetComponentInChildren<Text> ().text = tower_gun [index].GetComponent<TowerData> ().getNextLevel ().cost.ToString () + "$";

        }else  if(canUpgradeTower ()) { 
            SoundManager.instance.UpGradeSound ();
            if (tower_gun [index].GetComponent<ShootEnemies> ()) {
                tower_gun [index].GetComponent<ShootEnemies> ().Rotation_gun (-1);
            }
            // The level is raised before the charge, so the cost paid is the new level's cost,
            // matching the nextLevel.cost that canUpgradeTower checked. For example, 300 gold and
            // a next cost of 200 leave 100.
            tower_gun [index].GetComponent<TowerData> ().increaseLevel ();
            gameManager.Gold -= tower_gun [index].GetComponent<TowerData> ().CurrentLevel.cost;
            // levels[2] is treated as the top level and compared by reference. Reaching it shows
            // Max and hides btn_DoneUp.
            if (tower_gun [index] != null && tower_gun [index].GetComponent<TowerData> ().CurrentLevel == tower_gun [index].GetComponent<TowerData> ().levels [2]) {
                btn_Uplevel.GetComponentInChildren<Text> ().text = "Max";
                btn_DoneUp.gameObject.SetActive (false);
            } else {
                btn_Uplevel.GetComponentInChildren<Text> ().text = tower_gun [index].GetComponent<TowerData> ().getNextLevel ().cost.ToString () + "$";
            }
            // A zero-duration tween moves the panel to posOut at once.
            panel_control.GetComponent<RectTransform> ().DOAnchorPos (posOut, 0).SetEase(Ease.OutBack);
        }
        // The range marker is removed whether or not anything was built or upgraded.
        tower[index].GetComponent<PlaceTower>().remove ();

        // On an empty spot without gold for a tower neither branch runs, so there is no sell value.
        if (tower_gun [index] != null)
            btn_Sell.GetComponentInChildren<Text>().text = tower_gun [index].GetComponent<TowerData>().CurrentLevel.sell.ToString()+"$";
    }

    /// <summary>
    /// Returns false for an empty spot or a tower whose getNextLevel returns null. Otherwise it
    /// compares gold with the next level's cost.
    /// </summary>
    public  bool canUpgradeTower()
    {
        if (tower_gun [index] != null) {
            TowerData tower = tower_gun[index].GetComponent<TowerData>();
            TowerLevel nextLevel = tower.getNextLevel();
           
            if (nextLevel != null)
            {
                return gameManager.Gold >= nextLevel.cost;  
            }
        }
        return false;
    }
    public void RemovePre_Choose()
    {
        if (index != -1) {
            tower [index].GetComponent<PlaceTower> ().remove ();
        }
    }

    /// <summary>
    /// Expects index to point at a spot that holds a tower. The refund is the current level's sell
    /// value.
    /// </summary>
    public void Sell_gun()
    {
        SoundManager.instance.SellGunSound ();
        gameManager.Gold += tower_gun [index].GetComponent<TowerData> ().CurrentLevel.sell;
        tower_gun[index].gameObject.Recycle();
        // A recycled tower is only inactive, so the spot is emptied here for canPlaceTower.
        tower_gun[index] = null;
        // Resets the upgrade label to the level-0 price of the prefab selected by countTower,
        // ready for a new build on this spot.
        btn_Uplevel.GetComponentInChildren<Text> ().text = prefab_Tower[countTower].GetComponent<TowerData> ().levels[0].cost.ToString()+"$";
        panel_control.GetComponent<RectTransform>().DOAnchorPos(posOut, 0).SetEase(Ease.OutBack);
        tower [index].GetComponent<PlaceTower> ().remove ();
        // Recycles the first child of the spot's UI anchor, if it has one.
        if (towerUI [index].transform.childCount > 0) {
            towerUI [index].transform.GetChild (0).gameObject.Recycle();
        }
    }
}
