using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// Any child counts as the placed item, so a slot with any child is treated as occupied.
    /// </summary>
    public GameObject item
    {
        //(transform.childCount > 0) =>  Nếu có thằng nào đẻ tôi ra thì trả về giá trị nó cho item
        //else Có nghĩa là tôi trống lả chẳng có ai đẻ tôi ra nên trả về null cho nó
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public int value;
    private GameManagerBehavior dropTower;

    private void start()
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        // These are set before the placement check, so Control receives this slot's value and the
        // dragged tower's value even when the drop is refused.
        Control.instance.index = value;
        Control.instance.countTower = DragHandeler.itemBeingDragged.GetComponent<ValueTower>().valueTower;
        if (!item && Control.instance.canPlaceTower())
        {
            // Reparenting first makes item non-null, so later drops onto this slot are refused.
            DragHandeler.itemBeingDragged.transform.SetParent(transform);
            Control.instance.UpLevel();
            DragHandeler.itemBeingDragged.SetActive(false);
        }
    }
}
