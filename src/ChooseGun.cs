/*
 * Pops a gun button in when it is enabled. On click it shrinks the button, then hides panel_Gun
 * and passes valueGun to PickGun.instance.DelGunWar once the shrink tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ChooseGun : MonoBehaviour {

    public Button Gun;
    public GameObject panel_Gun;
    public int valueGun;
	// Use this for initialization
	void Start () {
        Gun.onClick.AddListener(() => {
            OnclickGun();
	});
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnEnable()
    {
        Gun.gameObject.transform.DOScale(0.1f, 0);
        Gun.gameObject.transform.DOScale(1f, 0.3f);
    }
    private void OnclickGun()
    {
        SoundManager.instance.OnClick_btnScroll();
        // Clicks do nothing while Count0() returns 4.
        if (PickGun.instance.Count0() != 4)
        {
            Gun.gameObject.transform.DOScale(0.1f, 0.2f).OnComplete(() =>
            {
                panel_Gun.SetActive(false);

                PickGun.instance.DelGunWar(valueGun);

            });
        }
        
    }
}
