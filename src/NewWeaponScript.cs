/*
 * Shows a newly gained weapon. The image starts unrotated and transparent, and Weaponshake makes
 * it opaque while shaking it up to 20 degrees about Z for 1.5 s. disable clears the stopGameplay
 * set by showPowerDisplay and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewWeaponScript : MonoBehaviour {

    public Sprite[] Weapons;
	public GameObject weapon;
    private void Start()
    {
		weapon.transform.rotation = Quaternion.identity;
		weapon.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
    }
	public void disable()
	{
		GameController.Static.stopGameplay = false;
		gameObject.SetActive (false);
	}
	public void Weaponshake()
	{
		weapon.transform.DOShakeRotation (1.5f, new Vector3 (0, 0, 20), 3, 45);
		weapon.GetComponent<Image> ().color = new Color (1, 1, 1,1);
	}
}
