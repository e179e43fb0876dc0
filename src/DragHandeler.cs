/*
 * Lets the player drag a tower icon from a gun panel onto placement slots. OnBeginDrag slides the
 * panel out, creates a dragged copy through InstancePrefab and optionally shows the grid. OnDrag
 * moves the copy and snaps it to a slot, showing its green or red side. OnEndDrag slides the panel
 * back and destroys the copy if nothing reparented it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
public class DragHandeler : MonoBehaviour, IBeginDragHandler, IDragHandler,IEndDragHandler {

    public GameObject prefabItem;
    public static GameObject itemBeingDragged;
    public GameObject panel_Gun;
    public GameObject GridMap;
    Camera mainCamera;
    Transform startParent;
    public static int valueTower = 0;
    /// <summary>
    /// Taken from the copy's ValueTower in InstancePrefab, so OnDrag relies on a drag having begun
    /// first.
    /// </summary>
    GameObject SideGreen;
    GameObject SideRed;

    /// <summary>
    /// Anchored panel positions: posOut hides it 90 units down and posIn restores it.
    /// </summary>
    Vector2 posOut = new Vector2(0f, -90f);
    Vector2 posIn = new Vector2(0f, 0f);
   
    
    void Start(){
        mainCamera = Camera.main;
        
        
    }

    public void OnBeginDrag(PointerEventData eventData){
        SoundManager.instance.PullGun_Sound();
        panel_Gun.GetComponent<RectTransform>().DOAnchorPos(posOut, 0.2f);
        // InstancePrefab parents the copy here too, which lets OnEndDrag tell whether it was
        // placed.
        startParent = this.transform.parent;

        InstancePrefab();
        if (PlayerPrefs.GetInt("Grid") == 1)
        {
            GridMap.SetActive(true);
        }
        Control.instance.RemovePre_Choose();
        Control.instance.panel_control.GetComponent<RectTransform>().DOAnchorPos(posIn, 0f);
            
    }

    public void OnDrag(PointerEventData eventData){
        
       
        itemBeingDragged.transform.position = Input.mousePosition;

        Ray myRay = mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D[] hits = Physics2D.RaycastAll(myRay.origin, myRay.direction);

        // Snapping needs exactly two ray hits, with the first not tagged Enemy; that collider's
        // PlaceTower index picks the slot in towerUI.
        if (hits.Length == 2)
        {
            if(hits[0].collider != null && !hits[0].collider.gameObject.tag.Equals("Enemy"))
            {
                itemBeingDragged.transform.position = Control.instance.towerUI[hits[0].collider.gameObject.GetComponent<PlaceTower>().index].transform.position;

                // A slot with no children shows green; an occupied one shows red.
                if (Control.instance.towerUI[hits[0].collider.gameObject.GetComponent<PlaceTower>().index].transform.childCount == 0)
                {
                    SideGreen.SetActive(true);
                    SideRed.SetActive(false);
                }
                else
                {
                    SideGreen.SetActive(false);
                    SideRed.SetActive(true);

                }
            }
            else
            {
                SideGreen.SetActive(false);
                SideRed.SetActive(true);

            }
        }
        else
        {
            SideGreen.SetActive(false);
            SideRed.SetActive(true);
        }


    }

    public void OnEndDrag(PointerEventData eventData){
        panel_Gun.GetComponent<RectTransform>().DOAnchorPos(posIn, 0.5f).SetEase(Ease.OutBack);
        if(null != itemBeingDragged){
            // Still under the start parent means no slot took the copy, so it is discarded.
            if(itemBeingDragged.transform.parent == startParent){
                Destroy(itemBeingDragged);
            }
        }

        if (PlayerPrefs.GetInt("Grid") == 1)
        {
            GridMap.SetActive(false);
        }
       
    }
  

    public void InstancePrefab()
   {
       itemBeingDragged = prefabItem.Spawn();
        itemBeingDragged.transform.SetParent(gameObject.transform.parent.transform);
        itemBeingDragged.transform.localPosition = gameObject.transform.localPosition;
        itemBeingDragged.transform.localScale = gameObject.transform.localScale;
        SideGreen = itemBeingDragged.GetComponent<ValueTower>().sideBlue;
        SideRed = itemBeingDragged.GetComponent<ValueTower>().sideRed;
    }
}
