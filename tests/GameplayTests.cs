/*
 * Drives the gameplay scene through GameTest. Each test reaches the scene through the menu's Play
 * command and starts the run with a jump. It then advances time with wait commands and checks
 * player state, HUD text, level pieces, popups, pause screens and game-over stats. Saved values
 * are seeded with Prefs before ToGameplay, so they are in place when the scenes start. The UI and
 * Player properties read the controllers' static instances on every access, so they follow a
 * reloaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	static NewUIController UI { get { return NewUIController.Static; } }
	static PlayerController Player { get { return PlayerController.Static; } }

	[Fact]
	public void Run_FirstJumpStartsIt_HudShowsDistanceCoinsKills_BannerAt300()
	{
		ToGameplay();
		// The player idles at x = 0 after the intro; the run starts only on the first Space press.
		Do("wait 1");
		Assert.Equal(PlayerController.PlayerStates.Idling, PlayerController.currentState);
		Assert.Equal(0f, Player.transform.position.x);
		Do("press Space");
		Assert.Equal(PlayerController.PlayerStates.running, PlayerController.currentState);
		// Once running, the tap-to-start prompt is both moved off its origin and deactivated.
		Assert.NotEqual(Vector3.zero, Obj("TapToStart").transform.localPosition);
		Assert.False(Obj("TapToStart").activeSelf);
		// Health of 1000 keeps zapper hits from ending the run during the 25.5 seconds of running
		// checked below.
		UI.HealthCount = 1000;
		Do("wait 2");
		Assert.False(Obj("StartFade").activeSelf);
		// The HUD prints distance as a whole number after the " Distance: " prefix, and it must be
		// within 1 of the player's x.
		Assert.InRange(int.Parse(Text("DistanceText").Replace(" Distance: ", "")), Player.transform.position.x - 1, Player.transform.position.x + 1);
		Assert.True(Player.transform.position.x > 20);
		Assert.Equal("Coins: " + UI.CollectedCoins, Text("CoinsText"));
		Assert.Equal("Kills: 0", Text("KillsText"));
		// The GJ_Text banner waits off-screen at y -700 and has moved once the run has lasted 25.5
		// s (2 + 23.5).
		Assert.Equal(-700f, Pos("GJ_Text").y);
		Do("wait 23.5");
		Assert.NotEqual(-700f, Pos("GJ_Text").y);
		NoErrors();
	}

	[Fact]
	public void JumpAndAttack_KeysAndButtons_AShotPlaysTheClipAndTheGunCanFireAgain()
	{
		ToGameplay();
		// A jump lifts the player above the ground line y = -2 within 0.2 s, and a second later
		// the player has landed back on exactly -2.
		Do("press Space", "wait 0.2");
		Assert.True(Player.transform.position.y > -2);
		Do("wait 1");
		Assert.Equal(-2f, Player.transform.position.y);
		// The on-screen Jump button has the same effect as Space.
		Do("NewUIController ButtonPress Jump", "wait 0.1");
		Assert.True(Player.transform.position.y > -2);
		// E fires at once and clears canShoot, so a Fire4 press during the cooldown adds no shot.
		Do("press E");
		Assert.Equal(1, Player.bulletsFired);
		Assert.False(Player.canShoot);
		Do("press Fire4");
		Assert.Equal(1, Player.bulletsFired);
		// After 0.4 s the gun can fire again and the weapon shows the still gun1 sprite with its
		// animator off.
		Do("wait 0.4");
		Assert.True(Player.canShoot);
		Assert.False(Obj("WeaponFix").GetComponent<Animator>().enabled);
		Assert.Equal("gun1", Obj("WeaponFix").GetComponent<SpriteRenderer>().sprite.name);
		// Two more shots, each after a 0.4 s wait, make three in all, while gun1's ammo text still
		// reads 99.
		Do("press Fire4", "wait 0.4", "NewUIController ButtonPress Attack", "wait 0.1");
		Assert.Equal(3, Player.bulletsFired);
		Assert.Equal("99", Player.bulletRemainingCount.text);
	}

	[Fact]
	public void JumpAndAttack_AreIgnoredWhileGameplayIsStoppedOrThePopupShows()
	{
		ToGameplay();
		// showPowerDisplay opens the weapon popup, which stops gameplay; x is recorded to show the
		// player no longer advances.
		Do("press Space", "wait 1", "NewUIController showPowerDisplay 1");
		float x = Player.transform.position.x;
		// While gameplay is stopped, neither the buttons nor the E key fire, jump or move the
		// player.
		Do("NewUIController ButtonPress Attack", "NewUIController ButtonPress Jump", "press E", "wait 0.5");
		Assert.Equal(0, Player.bulletsFired);
		Assert.Equal(-2f, Player.transform.position.y);
		Assert.Equal(x, Player.transform.position.x);
		// Clearing stopGameplay alone still leaves attacks blocked while the popup shows; a shot
		// goes out only after New_weapon_anim disable.
		GameController.Static.stopGameplay = false;
		Do("NewUIController ButtonPress Attack", "wait 0.1");
		Assert.Equal(0, Player.bulletsFired);
		Do("New_weapon_anim disable", "NewUIController ButtonPress Attack", "wait 0.1");
		Assert.Equal(1, Player.bulletsFired);
	}

	[Fact]
	public void Weapons_SwitchGunTakesTheArmorysAmmo_AnEmptyGunFallsBackToGun1_TheFlameGunSpawnsFlame()
	{
		// Stocks one gun2 round and four gun3 rounds; switching guns loads these counts into the
		// ammo text.
		Prefs("Gun2BulletCount=1 Gun3BulletCount=4");
		ToGameplay();
		Do("press Space", "PlayerController SwitchGun 2");
		Assert.Equal("1", Player.bulletRemainingCount.text);
		Assert.Equal(2, Obj("WeaponFix").GetComponent<WeaponFix>().index);
		Assert.Equal("gun2", Obj("WeaponFix").GetComponent<SpriteRenderer>().sprite.name);
		// Firing the only gun2 round writes 0 back to PlayerPrefs, and the empty gun falls back to
		// gun1 with its 99 text.
		Do("press E", "wait 0.4");
		Assert.Equal(0, PlayerPrefs.GetInt("Gun2BulletCount"));
		Assert.Equal(PlayerController.GunType.gun1, PlayerController.currentGunType);
		Assert.Equal("99", Player.bulletRemainingCount.text);
		// Gun3 spawns a flame(Clone) object and drops from 4 to 3 rounds; with rounds left it
		// stays selected.
		Do("PlayerController SwitchGun 3", "press E", "wait 0.4");
		Assert.Equal("3", Player.bulletRemainingCount.text);
		Assert.NotNull(Obj("flame(Clone)"));
		Assert.Equal(PlayerController.GunType.gun3, PlayerController.currentGunType);
	}

	[Fact]
	public void Weapons_PopupStopsGameplayShowsTheIconAndDisableResumes()
	{
		ToGameplay();
		// Popup index 2 shows the weaponIcon3 sprite, fully transparent until the Weaponshake step
		// makes it opaque.
		Do("press Space", "NewUIController showPowerDisplay 2", "wait 0.1");
		Assert.True(GameController.Static.stopGameplay);
		var icon = Obj("weapon").GetComponent<Image>();
		Assert.Equal("weaponIcon3", icon.sprite.name);
		Assert.Equal(0, icon.color.a);
		Do("New_weapon_anim Weaponshake");
		Assert.Equal(1, icon.color.a);
		// disable both resumes gameplay and deactivates the popup object.
		Do("New_weapon_anim disable");
		Assert.False(GameController.Static.stopGameplay);
		Assert.False(Obj("New_weapon_anim").activeSelf);
	}

	[Fact]
	public void Level_PiecesMoveAndAreReplaced_ZappersSwitchOn_BackgroundAndCameraFollow()
	{
		ToGameplay();
		// References to the first pipe, floor piece and block are taken before the run so their
		// removal can be checked later; Unity's == reports destroyed objects as null.
		var firstPipe = GameObject.FindObjectOfType<PipeManager>().PipeList[0];
		var floors = GameObject.FindObjectOfType<FloorParalaxManager>().ParaList;
		var firstFloor = floors[0];
		var firstBlock = GameController.Static.BlockList[0];
		var material = Obj("worldBackground").GetComponent<Renderer>().material;
		var coin = Object.FindObjectOfType<itemAnimations>().itemRenderer.GetComponent<SpriteRenderer>();
		// Before the run, 60 frames of the coin animation cycle through four sprites, each shown
		// 12 to 16 frames, close to the even 15.
		var shown = Enumerable.Range(0, 60).Select(i => { Engine.Frame(); return coin.sprite.name; }).GroupBy(n => n).ToList();
		Assert.Equal(4, shown.Count);
		Assert.All(shown, s => Assert.InRange(s.Count(), 12, 16));
		Do("press Space");
		UI.HealthCount = 1000;
		// Frames are stepped singly, 90 at most, until the first floor piece leaves the parallax
		// list; by then it is already destroyed.
		for (int i = 0; i < 90 && floors.Contains(firstFloor); i++)
			Engine.Frame();
		Assert.True(firstFloor.gameObject == null);
		Do("wait 0.5");
		// Half a second later the first pipe is left of x = 10.
		Assert.True(firstPipe.transform.position.x < 10);
		// Ten seconds on, the first pipe, floor and block are all gone, the block list is back to
		// three, and the new first block has an active zapper under its first child.
		Do("wait 10");
		Assert.True(firstPipe == null);
		Assert.True(firstFloor == null);
		Assert.True(firstBlock == null);
		Assert.Equal(3, GameController.Static.BlockList.Count);
		Assert.Contains(GameController.Static.BlockList[0].transform.GetChild(0).GetComponent<Zapperscript>().Zappers, z => z.activeSelf);
		// The background texture offset has scrolled, and the camera stays 6 units ahead of the
		// player on x, to 3 decimals.
		Assert.True(material.mainTextureOffset.x > 0);
		Assert.Equal(Player.transform.position.x + 6, Camera.main.transform.position.x, 3);
		Assert.NotNull(Obj("ForegroundPlant(Clone)"));
		coin = Object.FindObjectOfType<itemAnimations>().itemRenderer.GetComponent<SpriteRenderer>();
		var cooler = Object.FindObjectOfType<CoolerBlock>().transform;
		// Texture, coin sprite and cooler rotation are sampled 0.2 s apart and must each differ,
		// so the background swaps textures, the coin animates and the cooler turns.
		var before = new object[] { material.mainTexture, coin.sprite, cooler.rotation.eulerAngles.z };
		Do("wait 0.2");
		var after = new object[] { material.mainTexture, coin.sprite, cooler.rotation.eulerAngles.z };
		Assert.All(before.Zip(after), p => Assert.NotEqual(p.First, p.Second));
		NoErrors();
	}

	[Fact]
	public void CoinsAndHits_ACoinCounts_AZapperLowersHealthAndTheIconsBurst()
	{
		ToGameplay();
		// The first block's second child is a coin on the player's path; collecting it destroys
		// it.
		var coin = GameController.Static.BlockList[0].transform.GetChild(1).gameObject;
		Do("press Space");
		// Waits in 0.1 s steps, 4 s at most, for the first coin, then in 0.25 s steps, 10 s at
		// most, for the first hit.
		for (int i = 0; i < 40 && UI.CollectedCoins == 0; i++)
			Do("wait 0.1");
		Assert.True(coin == null);
		for (int i = 0; i < 40 && UI.HealthCount == 3; i++)
			Do("wait 0.25");
		// One hit takes health from 3 to 2 and sets explode only on Health[2], the icon whose
		// index equals the new count.
		Assert.Equal(2, UI.HealthCount);
		Assert.True(Obj("Health[2]").GetComponent<Animator>().bools["explode"]);
		Assert.False(Obj("Health[1]").GetComponent<Animator>().bools.ContainsKey("explode"));
		Assert.True(UI.CollectedCoins > 0);
		Assert.Equal("Coins: " + UI.CollectedCoins, Text("CoinsText"));
	}

	[Fact]
	public void Pause_FreezesTimeAndShowsTheMenu_DisableResumes_ExitPanel_MainMenu()
	{
		ToGameplay();
		// Pause sets timeScale to 0, yet the pause screen still reaches full alpha while time is
		// frozen.
		Do("NewUIController ButtonPress Pause", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Obj("UIScreens[2]").GetComponent<CanvasGroup>().alpha);
		// ExitConfirm toggles the exit panel UIScreens[3]: the first call shows it and the second
		// hides it.
		Do("NewUIController ExitConfirm", "wait 1");
		Assert.Equal(1, Obj("UIScreens[3]").GetComponent<CanvasGroup>().alpha);
		Do("NewUIController ExitConfirm", "wait 1");
		Assert.Equal(0, Obj("UIScreens[3]").GetComponent<CanvasGroup>().alpha);
		// The Music toggle mutes the music source, the first child of SoundController.
		Do("toggle Music");
		Assert.True(SoundController.Static.transform.GetChild(0).GetComponent<AudioSource>().mute);
		// DisablePauseMenu restores timeScale 1 and hides the pause screen within 0.6 s.
		Do("NewUIController DisablePauseMenu", "wait 0.6");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Obj("UIScreens[2]").GetComponent<CanvasGroup>().alpha);
		// A second pause 0.2 s after resuming still freezes time.
		Do("NewUIController ButtonPress Pause", "wait 0.6", "NewUIController DisablePauseMenu", "wait 0.2", "NewUIController ButtonPress Pause", "wait 0.6");
		Assert.Equal(0, Time.timeScale);
		// mainmenu leaves gameplay for scene 0, the splash, not for menu scene 1.
		Do("NewUIController ButtonPress mainmenu", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GameOver_StopsTheRunShowsAndSavesTheStats_RetryStartsANewRun()
	{
		// Marks an earlier sign-in and 5 banked coins; connecting after the scene loads lets the
		// game-over reports reach Google Play.
		Prefs("googlelogin=1 TotalCoins=5");
		ToGameplay();
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Do("press Space");
		// With the default three health, zapper hits kill the player within 60 s.
		RunUntilDead(60);
		Assert.Equal(0, UI.HealthCount);
		Assert.True(Player.GetComponent<Animator>().bools["dead"]);
		Assert.True(GameController.Static.isGameEnded);
		// Death stops the background scroll and the camera follow, and the player stays put for
		// the next 3 s.
		Assert.False(Obj("worldBackground").GetComponent<UVScrolling>().enabled);
		Assert.False(Camera.main.GetComponent<Camerafollow>().enabled);
		float x = Player.transform.position.x;
		Do("wait 3");
		Assert.Equal(x, Player.transform.position.x);
		// The final distance is x rounded up; for example, x = 41.2 shows and saves 42.
		int distance = Mathf.CeilToInt(x);
		Assert.Equal("" + distance, Text("FinalDistanceText"));
		Assert.Equal("" + UI.CollectedCoins, Text("FinalCoinsText"));
		Assert.Equal("0", Text("FinalKillsText"));
		Assert.True(Obj("statholder").activeSelf && Obj("retrybtn").activeSelf && Obj("NewBestDistance").activeSelf);
		// A first run beats the empty best, so bestDistance becomes that distance, and TotalCoins
		// grows from 5 by the coins from the run.
		Assert.Equal(distance, PlayerPrefs.GetInt("bestDistance"));
		Assert.Equal(5 + UI.CollectedCoins, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(Printed("score " + distance + " on leaderboard_spacebeard_distance_leaderboard"));
		Assert.True(Printed("unlock achievement_man_down"));
		// retry reloads scene 2 with a fresh idle player and health back at 3.
		Do("NewUIController retry", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(PlayerController.PlayerStates.Idling, PlayerController.currentState);
		Assert.Equal(3, UI.HealthCount);
		NoErrors();
	}

	/// <summary>
	/// Row one has an unreachable best and no coins, so neither flag shows; row two has best 0 and
	/// 1000 coins, so both show. Google Play stays disconnected, so no leaderboard line is printed.
	/// </summary>
	[Theory]
	[InlineData("bestDistance=100000 TotalCoins=0", false, false)]
	[InlineData("bestDistance=0 TotalCoins=1000", true, true)]
	public void GameOver_BestDistanceOnlyOnABetterRun_UpgradeOnlyWhenAffordable(string prefs, bool best, bool upgrade)
	{
		Prefs("googlelogin=1 " + prefs);
		ToGameplay();
		Do("press Space");
		RunUntilDead(60);
		Do("wait 3");
		Assert.Equal(best, Obj("NewBestDistance").activeSelf);
		Assert.Equal(upgrade, Obj("UpgradeAvailable").activeSelf);
		Assert.Equal(best ? Mathf.CeilToInt(Player.transform.position.x) : 100000, PlayerPrefs.GetInt("bestDistance"));
		Assert.False(Printed("leaderboard"));
	}
}
