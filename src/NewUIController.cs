/*
 * Drives the in-game HUD, input flags, health icons, pause and exit panels, and the game-over
 * sequence. Each frame, Update refreshes distance, coins and kills, and turns key or button
 * presses into the public JumpPressed and AttackPressed flags, which this class only sets. When
 * HealthCount reaches zero, ongameEnded runs once: it freezes the world and starts the final-score
 * tween chain. That chain then calls EndGameCalculations to save totals in PlayerPrefs and report
 * achievements and leaderboard scores.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class NewUIController : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, not Awake, so it is unset until this object's Start has run.
	/// </summary>
	public static NewUIController Static;
	[HideInInspector]
	public bool JumpPressed, AttackPressed,isGameEnded,justOnce;
	public int CollectedCoins,killCount;

	public GameObject CoinsText,DistanceText,KillsText,TapToStart,FinalCoinsText,FinalDistanceText,FinalKillsText,statholder;
	public GameObject[] Health;
	/// <summary>
	/// 3 leaves all icons whole; Update explodes the third icon at 2, the second and third at 1,
	/// and the first at 0.
	/// </summary>
	public int HealthCount = 3;
	/// <summary>
	/// Separate from isGameEnded: this one is set by ongameEnded and stops the health-icon switch,
	/// while isGameEnded gates the HUD refresh.
	/// </summary>
	public bool isGamedEnded;
	/// <summary>
	/// Cleared when game-over fires, so ongameEnded runs a single time.
	/// </summary>
	private bool DeadOnce = true;
	public Image StartFade,HelpImg;
	public GameObject[] UIScreens;
	public Material coinTrail;
	public GameObject New_weapon_anim,GJ_dude,GJ_Text,deathFade;
	public GameObject SoundToggle,MusicToggle;
	/// <summary>
	/// Starting anchored positions of the good-job graphics, restored by waitTimeGJ after each
	/// showing.
	/// </summary>
	private Vector3 origGJPos,origGJPos2;
	
	[Space(20)]
	[Header("EndGame")]
	public GameObject NewBestDistance,BestDistanceText;
	private float finalDistance;
	public GameObject DudeGraphic, retrybtn, homebtn,GameOverText,UpgradeAvailable;
	/// <summary>
	/// Blocks a repeat of the good-job animation until waitTimeGJ clears it.
	/// </summary>
	private bool playedOnce = false;
	[SerializeField]
	[Space(20)]
	[Header("PauseMenu")]
	private Toggle Music;
	[SerializeField]
	Toggle Sound;
	private bool test=false;

	void Start () {
		Application.targetFrameRate = 30;
		Static = this;
		// Time.timeScale persists across scene loads, so this undoes a pause left over when the
		// scene is reloaded.
		Time.timeScale = 1;
		UIScreens[0].SetActive(true);
		origGJPos = GJ_dude.GetComponent<RectTransform>().anchoredPosition;
		origGJPos2 = GJ_Text.GetComponent<RectTransform>().anchoredPosition;
		// A toggle's isOn mirrors the mute state: Sound uses SoundController's own AudioSource,
		// and Music uses its first child's.
		Sound.isOn = SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
		Music.isOn = SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;
		Music.onValueChanged.RemoveAllListeners();
		Sound.onValueChanged.RemoveAllListeners();
		// The isOn values are set before the handlers are attached, so the initial sync does not
		// call the handlers, which flip mute rather than read the bool.
		Music.onValueChanged.AddListener(musicToggle);
		Sound.onValueChanged.AddListener(soundToggle);
		New_weapon_anim.SetActive(false);
		statholder.SetActive(false);
		NewBestDistance.SetActive(false);
		retrybtn.SetActive(false);
		homebtn.SetActive(false);
	}

	void Update () {
		if (!isGameEnded) {
			// Player x rounded up; for example, 299.2 gives 300.
			finalDistance = Mathf.CeilToInt (PlayerController.PlayerCurrentPosition.x);
			DistanceText.GetComponent<Text> ().text = " Distance: " + finalDistance;
			CoinsText.GetComponent<Text> ().text = "Coins: " + CollectedCoins;
			KillsText.GetComponent<Text> ().text = "Kills: " + killCount;
			// finalDistance is whole, so this fires exactly at 300, 600 and so on; the > 40 check
			// keeps 0 from counting.
			if (finalDistance % 300 <= 0.9 && !playedOnce && finalDistance > 40) {
				Good_Job_Anim ();
				playedOnce = true;
			}
		}

			
		// These flags are set here but never cleared in this class.
		if (Input.GetKeyDown (KeyCode.Space) || Input.GetButtonDown("Jump"))
			JumpPressed = true;
		if (Input.GetKeyDown (KeyCode.E) || Input.GetButtonDown("Fire4"))
			AttackPressed = true;
		if (HealthCount == 0 && DeadOnce) {
			Health [0].GetComponent<Animator> ().SetBool ("explode", true);
			DeadOnce = false;
			ongameEnded ();
		}
		if (!isGamedEnded) {
			// Only 1 and 2 are handled: 3 changes nothing, and 0 is handled by the game-over check
			// above.
			switch (HealthCount) {
			case 1:
				Health [2].GetComponent<Animator> ().SetBool ("explode", true);
				Health [1].GetComponent<Animator> ().SetBool ("explode", true);
				break;
			case 2:
				Health [2].GetComponent<Animator> ().SetBool ("explode", true);
				break;
			}
		}
	}

	public void musicToggle(bool musicbool)
	{
		// The bool argument is ignored and mute is flipped; isOn is then resynced so both toggles
		// keep matching mute.
		SoundController.Static.gameObject.transform.GetChild (0).GetComponent<AudioSource> ().mute = !SoundController.Static.gameObject.transform.GetChild (0).GetComponent<AudioSource> ().mute;
		Music.isOn = SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;
		Sound.isOn = SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
	}
	public void soundToggle(bool soundbool)
	{
		SoundController.Static.gameObject.GetComponent<AudioSource> ().mute = !SoundController.Static.gameObject.GetComponent<AudioSource> ().mute;
		Music.isOn = SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;
		Sound.isOn = SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
	}

	/// <summary>
	/// Jump is ignored while gameplay is stopped, and Attack also while the new-weapon panel is
	/// showing. Pause freezes time before the menu fades in.
	/// </summary>
	public void ButtonPress(string button)
	{
		switch(button) {
		case "Jump":
				if(!GameController.Static.stopGameplay)
					JumpPressed = true;
				break;
		case "Attack":	
				if (!GameController.Static.stopGameplay && !New_weapon_anim.activeSelf)
					AttackPressed = true;
				break;
		case "Pause":
				SoundController.Static.PlayClickSound ();
				Time.timeScale = 0;
				EnablePauseMenu ();
				break;
			case "mainmenu":
				SoundController.Static.PlayClickSound ();
				Application.LoadLevel (0);
				break;
			
		}
	}
	public void backtoMain(){
		SoundController.Static.PlayClickSound ();
		Application.LoadLevel(0);
	}

	public void EnablePauseMenu()
	{
		// A fade-out still running from DisablePauseMenu would set timeScale back to 1 when it ends.
		DOTween.Kill (UIScreens [2].GetComponent<CanvasGroup> ());
		// SetUpdate(true) lets the fade run while timeScale is 0.
		UIScreens [2].GetComponent<CanvasGroup> ().DOFade (1, 0.5f).SetUpdate(true);
		UIScreens [2].GetComponent<CanvasGroup> ().blocksRaycasts = true;
		UIScreens [2].GetComponent<CanvasGroup> ().interactable = true;
	}
	public void ExitConfirm()
	{
		SoundController.Static.PlayClickSound ();
		DOTween.Kill (UIScreens [3].GetComponent<CanvasGroup> ());
		// blocksRaycasts serves as the panel's open or closed state, so each call flips it.
		if (!UIScreens [3].GetComponent<CanvasGroup> ().blocksRaycasts) {

			UIScreens [3].GetComponent<CanvasGroup> ().DOFade (1, 0.5f).SetUpdate(true);
			UIScreens [3].GetComponent<CanvasGroup> ().blocksRaycasts = true;
			UIScreens [3].GetComponent<CanvasGroup> ().interactable = true;
		} else {
			UIScreens [3].GetComponent<CanvasGroup> ().DOFade (0, 0.5f).SetUpdate(true);
			UIScreens [3].GetComponent<CanvasGroup> ().blocksRaycasts = false;
			UIScreens [3].GetComponent<CanvasGroup> ().interactable = false;
		}

	}
	public void DisablePauseMenu()
	{
		SoundController.Static.PlayClickSound ();
		DOTween.Kill (UIScreens [2].GetComponent<CanvasGroup> ());
		// Input is blocked at once, but time resumes only when the half-second fade completes.
		UIScreens [2].GetComponent<CanvasGroup> ().blocksRaycasts = false;
		UIScreens [2].GetComponent<CanvasGroup> ().interactable = false;
		UIScreens [2].GetComponent<CanvasGroup> ().DOFade (0, 0.5f).SetUpdate(true).OnComplete(timescale1);
	}
	private void timescale1(){
		Time.timeScale = 1;
	}
	public void OnGameStart()
	{
		TapToStart.SetActive(false);
		UIScreens[0].SetActive(true);
		// These fades lack SetUpdate(true), so they follow timeScale. Each image is deactivated
		// once it is fully transparent.
		StartFade.DOFade(0,0.75f).OnComplete(() => StartFade.gameObject.SetActive(false));
		HelpImg.DOFade(0,0.75f).OnComplete(() => HelpImg.gameObject.SetActive(false));

	}

	public void UpdateInGameCoinCount()
	{
		CollectedCoins++;
		CoinsText.GetComponent<Text>().text = "Coins: " + CollectedCoins;
	}

	public void EndGameCalculations()
	{
		// Shows the stored best first; it is replaced below only when this run beats it.
		BestDistanceText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("bestDistance", 0);
		PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins",0) +  CollectedCoins);
        // For example, a stored best of 250 and a finalDistance of 312 show NewBestDistance and
        // store 312.
        if (PlayerPrefs.GetInt("bestDistance", 0) < finalDistance)
        {
            NewBestDistance.SetActive(true);
            PlayerPrefs.SetInt("bestDistance", Mathf.CeilToInt(finalDistance));
            BestDistanceText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("bestDistance", 0);
            FinalDistanceText.GetComponent<Text>().text = BestDistanceText.GetComponent<Text>().text;
        }
		// The upgrade hint appears once the accumulated TotalCoins reach the cheapest entry in
		// Persistant's Prices.
		if (Persistant.Static.LowestPrice () <= PlayerPrefs.GetInt ("TotalCoins", 0)) {
			UpgradeAvailable.SetActive (true);
		}
		updateAchievements ();
    }
	private void updateAchievements()
	{
		// Nothing is reported unless GooglePlayConnection.state is connected.
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			return;
		}
		// The thresholds are independent checks, so 100 coins unlocks all four coin achievements
		// in one call.
		if(CollectedCoins >= 10)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_the_beginning_of_a_fortune");
		}
		if(CollectedCoins >= 30)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_more_money_more_problems");
		}
		if(CollectedCoins >= 60)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_straight_to_the_bank");
		}
		if(CollectedCoins >= 100)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_midas_touch");
		}
		if(Mathf.CeilToInt(finalDistance) >= 150)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_out_for_a_walk");
		}
		if(Mathf.CeilToInt(finalDistance) >= 500)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_out_for_a_run");
		}
		if(Mathf.CeilToInt(finalDistance) >= 1000)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_out_for_a_marathon");
		}
		if(Mathf.CeilToInt(finalDistance) >= 1500)
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_run_spacebeard_run");
		}
		if(killCount >= 20 )
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_first_blood");
		}
		if(killCount >= 50 )
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_they_keep_coming");
		}
		if(killCount >= 100 )
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_they_never_saw_me_coming");
		}
		if(killCount >= 150 )
		{
			StanAsset.instance.UnlockFollowingAchievement("achievement_alien_annihilator");
		}
		// Incremental achievements and leaderboards receive this run's totals.
		StanAsset.instance.IncrementAchievement("achievement_gathering_shinies",CollectedCoins);
		StanAsset.instance.IncrementAchievement("achievement_scrooge_mcspacebeard",CollectedCoins);
		StanAsset.instance.AddScore ("leaderboard_spacebeard_coins_leaderboard", CollectedCoins);
		StanAsset.instance.AddScore ("leaderboard_spacebeard_distance_leaderboard", Mathf.CeilToInt(finalDistance));
		StanAsset.instance.AddScore ("leaderboard_spacebeard_kills_leaderboard", killCount);
	}
	public void DisableIngameUI()
	{
		UIScreens[0].SetActive(false);
	}

	public void EnableFinalScoreUI()
	{
		// GameOverText bounces in over 1.5 s, then shakes endlessly. SetUpdate(true) keeps these
		// tweens running whatever the timeScale.
		GameOverText.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (0, -245), 1.5f).SetEase (Ease.OutBounce).SetUpdate(true).OnComplete (() => {
			GameOverText.transform.DOShakePosition (.5f, 5, 20, 90, false).SetLoops(-1).SetUpdate(true);
		});
		// After the graphic bounces in, the totals are saved and the stats are shown. The graphic
		// then leaves over 1 s, and only then do the retry and home buttons appear.
		DudeGraphic.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (0, 510), 1f).SetEase (Ease.OutBounce).SetUpdate(true).OnComplete (()=>{
			EndGameCalculations ();
			statholder.SetActive(true);
			homebtn.transform.DOPunchScale(new Vector3(.2f,.2f,1),1.2f,1,0.5f).SetLoops(-1).SetEase(Ease.Linear);
			retrybtn.transform.DORotate(new Vector3(0,0,-360),2f,RotateMode.LocalAxisAdd).SetLoops(-1);
			DudeGraphic.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (0, -540), 1f).SetEase (Ease.InCirc).SetUpdate(true).OnComplete (()=>{
				retrybtn.SetActive(true);
				homebtn.SetActive(true);
			});
		});


	}

	public void ongameEnded()
	{
		// Death animation and the death and bullet achievements come first. The final texts are
		// then written from finalDistance, and EndGameCalculations may later overwrite the
		// distance text with a new best.
		PlayerController.Static.DeathAnim ();
		StanAsset.instance.UnlockFollowingAchievement("achievement_man_down");
		StanAsset.instance.IncrementAchievement ("achievement_faceplant", 1);
		StanAsset.instance.IncrementAchievement ("achievement_sir_die_alot", 1);
		StanAsset.instance.IncrementAchievement ("achievement_pew_pew", PlayerController.Static.bulletsFired);
		StanAsset.instance.IncrementAchievement ("achievement_slinging_bullets", PlayerController.Static.bulletsFired);
		deathFade.GetComponent<Image> ().DOFade (.75f, 0.5f);
		FinalDistanceText.GetComponent<Text>().text = ""+ finalDistance;
		FinalCoinsText.GetComponent<Text>().text = "" + CollectedCoins;
		FinalKillsText.GetComponent<Text>().text = "" + killCount;
		UIScreens [0].SetActive (false);
		UIScreens [1].SetActive (true);
		// Spawning, background scrolling, player speed and camera follow are all stopped here to
		// freeze the world behind the score screen.
		GameController.Static.StopInstantiate ();
		justOnce = true;
		GameObject.Find ("worldBackground").GetComponent<UVScrolling> ().enabled = false;
		PlayerController.Static.speed = 0;
		GameObject.Find ("Main Camera").GetComponent<Camerafollow> ().enabled = false;
		isGamedEnded = true;
		DisableIngameUI();
		EnableFinalScoreUI();
		PlayerController.currentState = PlayerController.PlayerStates.dead;
	}

	public void showPowerDisplay(int i)
	{
		// i indexes NewWeaponScript.Weapons. stopGameplay stays true until NewWeaponScript.disable
		// clears it.
		New_weapon_anim.transform.GetChild (0).GetChild(0).GetComponent<Image> ().sprite = New_weapon_anim.GetComponent<NewWeaponScript> ().Weapons [i];
		New_weapon_anim.SetActive (true);
		GameController.Static.stopGameplay = true;
	}
	public void Good_Job_Anim()
	{
		// Both graphics slide in over 1.5 s. Only the text's completion schedules the reset.
		GJ_dude.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (394, 339), 1.5f).SetEase (Ease.OutBounce).SetUpdate (true).OnComplete(()=>{
		});
		GJ_Text.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (0, -327), 1.5f).SetEase (Ease.OutBounce).SetUpdate (true).OnComplete(()=>{
			StartCoroutine(waitTimeGJ(.3f));

		});
			
	}
	IEnumerator waitTimeGJ(float f)
	{
		// WaitForSeconds follows timeScale, so a pause delays the reset and the re-arming of the
		// animation.
		yield return new WaitForSeconds (f);
		GJ_Text.GetComponent<RectTransform> ().anchoredPosition = origGJPos2;
		GJ_dude.GetComponent<RectTransform> ().anchoredPosition = origGJPos;
		playedOnce = false;
	}

	public void retry()
	{
		SoundController.Static.PlayClickSound ();
		// Reloads the current scene by its index.
		Application.LoadLevel(Application.loadedLevel);	
	}

}
