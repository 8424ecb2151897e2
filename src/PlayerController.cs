using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The runner. It idles until the first jump, then runs right at speed, jumps back to its ground
/// line and fires the current gun. Input comes from NewUIController's JumpPressed and AttackPressed,
/// which are cleared every frame.
/// </summary>
public class PlayerController : MonoBehaviour {
	public enum PlayerStates { Idling, running, next_stage, dead }
	public enum GunType { gun1, gun2, gun3, gun4, gun5 }

	public static PlayerController Static;
	public static PlayerStates currentState;
	public static GunType currentGunType;
	public static Vector3 PlayerCurrentPosition;

	public float speed;
	public float jumpSpeed;
	public float gravity;
	public bool canShoot = true;
	public int bulletsFired;
	public Sprite[] GunImages;
	public Text bulletRemainingCount;
	public GameObject weapon;
	public GameObject flame;
	/// <summary>Shown for gun 1, which never runs out.</summary>
	public int gun1Ammo = 99;

	private float groundY;
	private float velocityY;

	void Awake () {
		Static = this;
	}
	void Start () {
		currentState = PlayerStates.Idling;
		groundY = transform.position.y;
		PlayerCurrentPosition = transform.position;
		SwitchGun (1);
	}

	void Update () {
		NewUIController ui = NewUIController.Static;
		if (!GameController.Static.stopGameplay && !GameController.Static.isGameEnded && currentState != PlayerStates.dead) {
			if (ui.JumpPressed && transform.position.y <= groundY) {
				velocityY = jumpSpeed;
				if (currentState == PlayerStates.Idling) {
					currentState = PlayerStates.running;
					ui.OnGameStart ();
				}
			}
			if (ui.AttackPressed && canShoot)
				Fire ();
			if (currentState != PlayerStates.Idling)
				transform.Translate (speed * Time.deltaTime, 0, 0);
		}
		// Gravity pulls the player back to the ground line.
		velocityY -= gravity * Time.deltaTime;
		transform.Translate (0, velocityY * Time.deltaTime, 0);
		if (transform.position.y <= groundY) {
			transform.position = new Vector3 (transform.position.x, groundY, transform.position.z);
			velocityY = 0;
		}
		PlayerCurrentPosition = transform.position;
		ui.JumpPressed = false;
		ui.AttackPressed = false;
	}

	void Fire()
	{
		canShoot = false;
		bulletsFired++;
		int n = (int)currentGunType + 1;
		string key = "Gun" + n + "BulletCount";
		int left = PlayerPrefs.GetInt (key, 0);
		if (currentGunType != GunType.gun1 && left > 0) {
			PlayerPrefs.SetInt (key, left - 1);
			bulletRemainingCount.text = "" + (left - 1);
		}
		// The clip ends with an event that calls WeaponFix, which lets the gun fire again.
		weapon.GetComponent<Animator> ().enabled = true;
		weapon.GetComponent<Animator> ().Play ("Fire" + n);
	}

	/// <summary>
	/// n is 1 to 5. Guns 2 to 5 show the ammo bought in the armory.
	/// </summary>
	public void SwitchGun(int n)
	{
		currentGunType = (GunType)(n - 1);
		weapon.GetComponent<SpriteRenderer> ().sprite = GunImages [n - 1];
		weapon.GetComponent<WeaponFix> ().index = n;
		bulletRemainingCount.text = "" + (n == 1 ? gun1Ammo : PlayerPrefs.GetInt ("Gun" + n + "BulletCount", 0));
	}

	public void instantiateFlame()
	{
		Instantiate (flame, weapon.transform.position, Quaternion.identity);
	}

	public void DeathAnim()
	{
		GetComponent<Animator> ().SetBool ("dead", true);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Coin") {
			NewUIController.Static.UpdateInGameCoinCount ();
			Destroy (other.gameObject);
		} else if (other.tag == "Zapper" && NewUIController.Static.HealthCount > 0) {
			NewUIController.Static.HealthCount--;
		}
	}
}
