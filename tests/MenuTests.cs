/*
 * Covers the splash scene (0) and the main menu (1). On the splash it checks the fade and the
 * timed load; on the menu it checks first-launch sign-in, the title intro with its gameplay
 * preload, Play, the quit dialog, the armory slide and the mute toggles with their saved prefs. It
 * also covers the Google Play, link, rating and analytics buttons. Results come from object state
 * and from the lines the engine prints for sign-in, sounds, opened pages and quitting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Music plays on a child source under the persistent SoundController, and effects play on its
	/// own source.
	/// </summary>
	static AudioSource Music { get { return SoundController.Static.transform.GetChild(0).GetComponent<AudioSource>(); } }
	static AudioSource Effects { get { return SoundController.Static.GetComponent<AudioSource>(); } }

	[Fact]
	public void Splash_FadesInTheLogoThenLoadsTheMenuAfterTwoSeconds()
	{
		Boot(0);
		// After 1.1 s the logo has faded in and the screen is kept awake, but the menu loads only
		// after one more second.
		Do("wait 1.1");
		Assert.Equal(1f, Obj("logo").GetComponent<SpriteRenderer>().color.a, 2);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Splash_Mouse0LoadsTheMenuAtOnce_EscapeQuits()
	{
		Boot(0);
		// Mouse0 skips the wait, and a second boot gives a fresh splash for the Escape check.
		Do("press Mouse0");
		Assert.Equal(1, Application.loadedLevel);
		Boot(0);
		Do("press Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void MenuStart_SignsInOnFirstLaunch_PlacesTheArmory_PlaysTheIntro_AppliesSavedMutes()
	{
		// bgm=1 means muted music and sfx=0 unmuted effects; without googlelogin the first launch
		// signs in and stores googlelogin=1.
		Prefs("bgm=1 sfx=0");
		Boot(1);
		Do("wait 0.1");
		Assert.True(Printed("Google Play: signed in"));
		Assert.Equal(1, PlayerPrefs.GetInt("googlelogin"));
		// The armory screen starts parked off-screen at x 1280.
		Assert.Equal(1280f, Pos("Screens[1]").x);
		Assert.True(Music.mute);
		Assert.False(Effects.mute);
		Assert.True(Obj("Music").GetComponent<Toggle>().isOn);
		Assert.False(Obj("Sound").GetComponent<Toggle>().isOn);
		Do("wait 1");
		// A second later the titles have slid in to about ±375 and the gameplay scene is
		// preloading; no menu music starts while music is muted.
		Assert.InRange(Pos("LeftTitle").x, -380, -370);
		Assert.InRange(Pos("RightTitle").x, 370, 380);
		Assert.True(Printed("Preloading scene: gameplay"));
		Assert.False(Printed("Sound: menu music"));
		NoErrors();
	}

	[Fact]
	public void MenuStart_DoesNotSignInAgainOnLaterLaunches()
	{
		Prefs("googlelogin=1");
		Boot(1);
		Do("wait 1");
		// With googlelogin already set, no Google Play call is made.
		Assert.False(Printed("Google Play"));
	}

	[Fact]
	public void Play_ShowsTheLoadingScreenAndStartsThePreloadedGameplay()
	{
		Boot(1);
		Do("wait 1", "MainuMenuController GamePlay");
		// Play swaps the main screen for the loading screen Screens[3] and plays the click; 0.1 s
		// later gameplay is active.
		Assert.True(Obj("Screens[3]").activeSelf);
		Assert.False(Obj("Screens[0]").activeSelf);
		Assert.True(Printed("Sound: click"));
		Do("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Obj("PlayerController"));
		// Pressing Play right after boot, before the intro second passes, still reaches gameplay.
		Boot(1);
		Do("MainuMenuController GamePlay", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void QuitDialog_EscapeShows_NotQuittingHides_BackYesQuits()
	{
		Boot(1);
		// Escape shows the quit dialog; notQuitting hides it and makes it non-interactive;
		// backButton shows it again and backYes requests quit.
		Do("press Escape");
		var dialog = Obj("backMenu").GetComponent<CanvasGroup>();
		Assert.Equal(1, dialog.alpha);
		Assert.True(dialog.blocksRaycasts);
		Do("MainuMenuController notQuitting");
		Assert.Equal(0, dialog.alpha);
		Assert.False(dialog.interactable);
		Do("MainuMenuController backButton", "MainuMenuController backYes");
		Assert.Equal(1, dialog.alpha);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Armory_SlidesInAndClearsTheTitle_BackReplaysTheTitleWithoutASecondPreload()
	{
		Boot(1);
		// The armory slides to x 0 in half a second and parks the left title at -650 with no tween
		// left on it.
		Do("wait 1", "MainuMenuController LoadArmory", "wait 0.5");
		Assert.Equal(0f, Pos("Screens[1]").x, 1);
		Assert.Equal(-650f, Pos("LeftTitle").x);
		Assert.False(DG.Tweening.DOTween.IsTweening(Obj("LeftTitle").transform));
		// Going back slides the armory to 1280 and replays the title slide, without TitleDust and
		// without a second preload.
		Do("MainuMenuController LoadMainMenu", "wait 1.5");
		Assert.Equal(1280f, Pos("Screens[1]").x, 1);
		Assert.InRange(Pos("LeftTitle").x, -380, -370);
		Assert.False(Obj("TitleDust").activeSelf);
		Assert.Single(Engine.Printed, l => l.Contains("Preloading"));
	}

	[Fact]
	public void MuteToggles_MuteTheSourcesAndAreKeptOnTheNextStart()
	{
		Boot(1);
		Do("wait 0.1");
		Assert.True(Printed("Sound: menu music"));
		// From the default state, both toggles mute their sources and store 1 in bgm and sfx.
		Do("toggle Music", "toggle Sound");
		Assert.True(Music.mute);
		Assert.True(Effects.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("bgm"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		// Printed is cleared so the check below sees only Rate; with effects muted, no click
		// plays.
		Engine.Printed.Clear();
		Do("MainuMenuController Rate");
		Assert.False(Printed("Sound: click"));
		// A reboot reads the stored bgm: music starts muted with its toggle on, and toggling again
		// unmutes it and stores 0.
		Boot(1);
		Do("wait 0.1");
		Assert.True(Music.mute);
		Assert.True(Obj("Music").GetComponent<Toggle>().isOn);
		Do("toggle Music");
		Assert.False(Music.mute);
		Assert.Equal(0, PlayerPrefs.GetInt("bgm"));
	}

	[Fact]
	public void SoundAndMusicToggle_FlipTheirPrefs()
	{
		Boot(1);
		// One SoundToggle leaves Sound at 0 and two MusicToggles leave Music at 1, so both start
		// from 1.
		Do("MainuMenuController SoundToggle", "MainuMenuController MusicToggle", "MainuMenuController MusicToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
	}

	[Fact]
	public void GetBool_IsTrueOnlyForOne_AndFallsBackToTheDefault()
	{
		// GetBool is true only for a stored 1, so b=2 reads false and a missing key gives the
		// default; SetBool returns true and its value reads back.
		Prefs("a=1 b=2");
		var menu = new GameObject("menu").AddComponent<MainuMenuController>();
		Assert.True(menu.GetBool("a", false));
		Assert.False(menu.GetBool("b", true));
		Assert.True(menu.GetBool("missing", true));
		Assert.True(MainuMenuController.SetBool("c", true));
		Assert.True(menu.GetBool("c", false));
	}

	[Fact]
	public void Rate_ShowsTheRatingPrompt()
	{
		Boot(1);
		Do("MainuMenuController Rate");
		Assert.True(Printed("Rate prompt"));
	}

	[Fact]
	public void Links_OpenThePages()
	{
		Boot(1);
		// Each link command opens its page, and the engine prints the address it was asked to
		// open.
		Do("MainuMenuController OpenURL http://example.com/game", "SocialLinks OpenFacebook", "SocialLinks OpenTwitter");
		Assert.True(Printed("Open URL: http://example.com/game"));
		Assert.True(Printed("Open URL: http://www.facebook.com/examplestudio"));
		Assert.True(Printed("Open URL: http://twitter.com/ExampleStudio"));
	}

	[Fact]
	public void Achievements_ShownWhenSignedIn_ElseSignIn_AndAFailedSignInShowsTheDialog()
	{
		Prefs("googlelogin=1");
		Boot(1);
		// With SignInFails set, openAchievements tries to sign in and shows the failure dialog
		// instead; after openLeaderboards signs in, both screens open directly.
		GooglePlayConnection.SignInFails = true;
		Do("MainuMenuController openAchievements");
		Assert.True(Printed("Dialog: Connection Failed: RESULT_SIGN_IN_FAILED"));
		Assert.False(Printed("Google Play achievements"));
		GooglePlayConnection.SignInFails = false;
		Do("MainuMenuController openLeaderboards");
		Assert.True(Printed("Google Play: signed in"));
		Do("MainuMenuController openAchievements", "MainuMenuController openLeaderboards");
		Assert.True(Printed("Google Play achievements"));
		Assert.True(Printed("Google Play leaderboards"));
	}

	[Fact]
	public void Analytics_StartsTheSdk()
	{
		Boot(1);
		Do("wait 0.1");
		Assert.True(Printed("Analytics started: YOUR_UNITY_ANALYTICS_PROJECT_ID"));
	}

	[Fact]
	public void Persistant_OneInstanceAcrossScenes_AndLowestPrice()
	{
		// After the round trip to gameplay, back to splash scene 0 and on to the menu, the same
		// Persistant and SoundController instances remain. LowestPrice then returns 50 even though
		// 50 appears twice.
		Boot(1);
		var first = Persistant.Static;
		var sound = SoundController.Static;
		Do("wait 1", "MainuMenuController GamePlay", "wait 0.1", "NewUIController backtoMain", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 2");
		Assert.Same(first, Persistant.Static);
		Assert.Same(sound, SoundController.Static);
		first.Prices = new[] { 300, 50, 200, 50, 400, 900 };
		Assert.Equal(50, first.LowestPrice());
	}
}
