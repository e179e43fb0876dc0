/*
 * Shows up to three star objects for one level. Each time the object is enabled, the count is read
 * from the PlayerPrefs key "StarLevel_" plus the level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarLevel : MonoBehaviour
{
    public int level;
    public int value;
    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;

    // Use this for initialization
    void Start()
    {
        updateStar();

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        value = PlayerPrefs.GetInt("StarLevel_" + level.ToString());
        updateStar();
    }
    public void updateStar()
    {
        // Stars are only switched on, never off. A value of 0, or any value above 3, activates
        // none and leaves stars that are already shown as they are.
        if (value == 1)
        {
            obj1.gameObject.SetActive(true);
        }
        if (value == 2)
        {
            obj1.gameObject.SetActive(true);
            obj2.gameObject.SetActive(true);
        }
        if (value == 3)
        {
            obj1.gameObject.SetActive(true);
            obj2.gameObject.SetActive(true);
            obj3.gameObject.SetActive(true);
        }
    }
}
