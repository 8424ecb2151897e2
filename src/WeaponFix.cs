/*
 * Stops this object's weapon animation, shows the gun sprite for its index and re-enables
 * shooting. When the ammo label reads zero or less, it switches the player back to gun 1.
 */
using UnityEngine;


public class WeaponFix : MonoBehaviour
{
	SpriteRenderer renderer;
	Animator animator;
	private PlayerController _playercontroller;
	public int index = 0;
	// Use this for initialization
	void Start()
	{
		renderer = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator>();
		_playercontroller = FindObjectOfType<PlayerController>();
	}

	public void weaponFix()
	{
		animator.enabled = false;
		// index is 1-based: index 1 shows GunImages[0], and the default of 0 is out of range.
		renderer.sprite = _playercontroller.GunImages[index - 1];
		PlayerController.Static.canShoot = true;
		// int.Parse reads the ammo count from on-screen text, so text that is not a number throws
		// FormatException.
		if (int.Parse(_playercontroller.bulletRemainingCount.text) <= 0)
		{
			PlayerController.Static.canShoot = true;
			_playercontroller.SwitchGun(1);
			if (PlayerController.currentGunType != PlayerController.GunType.gun1)
			{
				PlayerController.currentGunType = PlayerController.GunType.gun1;
			}
		}
		PlayerController.Static.canShoot = true;
	}


	/// <summary>
	/// Spawns the flame first, then restores the sprite and shooting through weaponFix.
	/// </summary>
	public void spawnFlame()
	{
		PlayerController.Static.instantiateFlame();
		weaponFix();
	}
}
