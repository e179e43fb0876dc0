/*
 * Click handler for one tower spot, identified by its index into Control's arrays. With no panel
 * open, a click selects the spot. If the spot holds a tower, the click spawns a range marker
 * scaled by the tower's radius, fills in the upgrade and sell labels and moves panel_control to
 * the spot's UI anchor. With a panel open, a click on any spot closes it. Control calls remove to
 * clear the marker after building, upgrading or selling.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class PlaceTower : MonoBehaviour {

    public Button btn_Uplevel;
    public Button btn_Sell;
    public Button btn_DoneUp;
    public Button btn_DoneSell;
    public GameObject panel_control;
    public GameObject choose_tower;
    public GameObject prefab_ChooseTower;
    public GameObject prefab_ChooseGun;
    public GameObject prefab_Tower;
    public int index;
    Vector2 posOut = new Vector2(0, 0);
    // Use this for initialization
    void Start () {
	}

    void OnMouseUp()
    {
        if(Control.instance.delPrefabUpSell == false) {
            // The index is stored even for an empty spot, so Control.UpLevel can build there.
            Control.instance.index = index;

            // An empty spot opens no panel and leaves delPrefabUpSell false.
            if (Control.instance.tower_gun[index] == null) {
            }
            else
            if (Control.instance.tower_gun [index].GetComponent<TowerData>().CurrentLevel == Control.instance.tower_gun[index].GetComponent<TowerData>().levels[2])
            {
                // At the top level the upgrade label shows Max instead of a price.
                btn_Uplevel.GetComponentInChildren<Text> ().text = "Max";
                choose_tower = prefab_ChooseGun.Spawn(transform.position,Quaternion.identity);
                // Marker x and y scale equal the tower's radius; z stays 1.
                choose_tower.transform.localScale = new Vector3(Control.instance.tower_gun [index].GetComponent<TowerData>().radius, Control.instance.tower_gun [index].GetComponent<TowerData>().radius, 1);

                btn_Sell.GetComponentInChildren<Text> ().text = Control.instance.tower_gun [index].GetComponent<TowerData> ().CurrentLevel.sell.ToString ()+"$";
                panel_control.SetActive (true);
                panel_control.transform.position = Control.instance.towerUI [index].transform.position;
                // Marks the panel as open, so the next click on any spot closes it.
                Control.instance.delPrefabUpSell = true;
            }
            else
            {
                btn_Uplevel.GetComponentInChildren<Text> ().text = Control.instance.tower_gun[index].GetComponent<TowerData>().getNextLevel().cost.ToString()+"$";
                choose_tower = prefab_ChooseGun.Spawn(transform.position,Quaternion.identity);
                choose_tower.transform.localScale = new Vector3(Control.instance.tower_gun [index].GetComponent<TowerData>().radius, Control.instance.tower_gun [index].GetComponent<TowerData>().radius, 1);
                btn_Sell.GetComponentInChildren<Text> ().text = Control.instance.tower_gun [index].GetComponent<TowerData> ().CurrentLevel.sell.ToString ()+"$";
                panel_control.SetActive (true);
                panel_control.transform.position = Control.instance.towerUI [index].transform.position;
                Control.instance.delPrefabUpSell = true;
            }
        }else{
            // Closing removes the marker on the selected spot and moves the panel to posOut at
            // once.
            Control.instance.RemovePre_Choose ();
            panel_control.GetComponent<RectTransform> ().DOAnchorPos (posOut, 0).SetEase(Ease.OutBack);
            Control.instance.delPrefabUpSell = false;
        }
    }
    public void remove()
    {
        // Destroys the marker spawned by this spot's last opening click.
        Destroy (choose_tower);
    }
}
