using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainuMenuController : MonoBehaviour
{
	private AsyncOperation async;
	public GameObject[] Screens;																		//ARRAY OF SCREENS
	public GameObject LeftTitle;
	public GameObject RightTitle;
	public GameObject TitleDust;
	public GameObject PlayBTN;
	public GameObject ReviewBTN;
	public GameObject ArmoryBTN;
	public Toggle Music;
	public Toggle Sound;
	
	Vector2 PlayOrigPos;
	Vector2 ReviewOrigPos;
	Vector2 ArmoryOrigPos;
	Vector2 ArmoryScreenPos;
	
	bool loadOnce = false;
	
	bool bgm;
	bool sfx;
	
	bool inArmory = false;

	[SerializeField]
	private CanvasGroup backMenu;

	void Start ()
	{
		
		Application.targetFrameRate = 30;

		if(PlayerPrefs.GetInt("googlelogin") == 0){			//IF NOT LOGGED IN
			StanAsset.instance.onStart();					//LOGIN
		}

		// This moves the armory screen one rect width to the right. ArmoryScreenPos keeps that
		// off-screen spot so LoadMainMenu can slide the screen back to it.
		Screens[1].GetComponent<RectTransform>().anchoredPosition = new Vector2 (Screens[1].GetComponentInParent<RectTransform>().rect.width, Screens[1].GetComponent<RectTransform>().anchoredPosition.y);	//MOVE ARMORY SCREEN OFF-SCREEN
		
		PlayOrigPos = PlayBTN.GetComponent<RectTransform>().anchoredPosition;				//SET THIS POSITION TO BUTTON ORIGINAL POSITION
		ReviewOrigPos = ReviewBTN.GetComponent<RectTransform>().anchoredPosition;			//SET THIS POSITION TO BUTTON ORIGINAL POSITION
		ArmoryOrigPos = ArmoryBTN.GetComponent<RectTransform>().anchoredPosition;			//SET THIS POSITION TO BUTTON ORIGINAL POSITION
		ArmoryScreenPos = Screens[1].GetComponent<RectTransform>().anchoredPosition;		//SET THIS POSITION TO SCREEN ORIGINAL POSITION
		
		TitleAnim();																		//ANIMATE TITLE
		
		// Muted state is stored in PlayerPrefs as "bgm" and "sfx". The music source is the first
		// child of the SoundController object, and effects use the controller's own AudioSource.
		SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute = GetBool("bgm", false);	//SET SOUND SETTINGS
		SoundController.Static.gameObject.GetComponent<AudioSource>().mute = GetBool ("sfx", false);
		// A toggle being on means that channel is muted. The toggles are set here, before the
		// listeners are attached, so this initial sync does not run musicToggle or soundToggle.
		Sound.isOn = SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
		Music.isOn = SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;		//SET TOGGLES ACCORDINGLY

		// Clearing the listeners first means only one handler of each is attached, even if other
		// listeners were added in the Inspector.
		Music.onValueChanged.RemoveAllListeners();                                          //LISTENER SETTINGS
		Sound.onValueChanged.RemoveAllListeners();
		Music.onValueChanged.AddListener(musicToggle);
		Sound.onValueChanged.AddListener(soundToggle);
		
		// This flag persists across sessions, so Start only tries to sign in when the flag is
		// still 0, which is the first launch.
		PlayerPrefs.SetInt("googlelogin", 1);                                               //PP VAR TO DETERMINE WHETHER OR NOT TO LOG INTO GOOGLE+
		Time.timeScale = 1;																	//MAKE SURE WE ARENT PAUSED

	}

	public void GamePlay()
	{
		SoundController.Static.PlayClickSound();
		ChangeScreen(3);
		// The title intro starts the preload when it ends; a tap before that starts it here.
		if(!loadOnce)
			StartCoroutine(loadLevel());
		async.allowSceneActivation = true;
	}
	
	void Update ()
	{
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backButton();
		}
	}

	public void backButton()																//ENABLE MENU
	{
		backMenu.alpha = 1;
		backMenu.interactable = true;
		backMenu.blocksRaycasts = true;
	}
	
	public void notQuitting()																//DISABLE MENU
	{
		backMenu.alpha = 0;
		backMenu.interactable = false;
		backMenu.blocksRaycasts = false;
	}

	public void backYes()																	//QUIT GAME
	{
		Application.Quit();
	}
	
	public void ChangeScreen(int screen)													//CHANGE SCREEN
	{
		// Every screen is deactivated, and only the index that matches is turned back on. An index
		// out of range leaves all screens hidden.
		for (int i = 0; i < Screens.Length; i++)											//TURN ALL OTHER SCREENS ON OR OFF EXCEPT FOR THE ONE YOU WANT
		{
			Screens[i].SetActive(false);
			if (i == screen)
			{
				Screens[i].SetActive(true);
			}
		}
	}
	
	public void LoadArmory()																//BRING IN ARMORY
	{
		SoundController.Static.PlayClickSound();											//SOUND FOR CLICKING BUTTON

		DOTween.Kill(LeftTitle.transform);													//KILL TITLE ANIM
		DOTween.Kill(RightTitle.transform);
		TitleDust.SetActive(false);
		// The buttons slide back to the positions saved in Start, which undoes the offsets set in
		// TitleAnim.
		PlayBTN.GetComponent<RectTransform>().DOAnchorPos(PlayOrigPos, 0.5f, false).SetEase(Ease.Linear);		//ANIMATE PLAYBUTTON
		ArmoryBTN.GetComponent<RectTransform>().DOAnchorPos(ArmoryOrigPos, 0.5f, false).SetEase(Ease.Linear);	//ANIMATE ARMORYBUTTON
		ReviewBTN.GetComponent<RectTransform>().DOAnchorPos(ReviewOrigPos, 0.5f, false).SetEase(Ease.Linear);	//ANIMATE REVIEWBUTTON

		// The title halves jump off-screen instantly, with no tween, while the armory screen
		// slides in.
		LeftTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(-650, 400);	//MOVE EACH TITLE PART
		RightTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(650, 400);
		inArmory = true;

		Screens[1].GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.5f, false).SetEase(Ease.OutBounce);	//ANIMATE ARMORY SCREEN
	}
	
	public void OpenURL(string url)															//OPEN BROWSER TO URL
	{
		SoundController.Static.PlayClickSound();
		Application.OpenURL(url);
	}

	IEnumerator loadLevel()																//LOAD LEVEL
	{

			loadOnce = true;
			Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
			// This uses the "gameplay" scene name, so a scene with that exact name must be in the
			// build.
			async = Application.LoadLevelAsync("gameplay");
			// The scene loads in the background but does not activate. The yield below does not
			// finish until GamePlay sets allowSceneActivation to true.
			async.allowSceneActivation = false;
			yield return async;

			print("Complete");
	}
	
	public void Rate()																		//RATE THE APP
	{
		SoundController.Static.PlayClickSound();
		UniRate.Instance.PromptIfNetworkAvailable();
	}
	
	public void SoundToggle()																//TOGGLE SOUND
	{
		SoundController.Static.PlayClickSound();
		PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound", 1) == 1 ? 0 : 1);
	}
	
	public void MusicToggle()																//TOGGLE MUSIC
	{
		SoundController.Static.PlayClickSound();
		PlayerPrefs.SetInt ("Music", PlayerPrefs.GetInt("Music", 1) == 1 ? 0 : 1);
	}

	public void TitleAnim()																	//ANIM OF TITLE
	{
		// If RightTitle is still tweening, the intro does not restart. This stops a second round
		// of tweens stacking on the first.
		if (DOTween.IsTweening (RightTitle.transform))										//DO NOT RESTART WHILE TWEENING
						return;
		RightTitle.transform.DOLocalMoveY(0, 0.3f, false).SetEase(Ease.Linear);		//ANIMATE THE TITLE
		LeftTitle.transform.DOLocalMoveY(0, 0.3f, false).SetEase(Ease.Linear).OnComplete(delegate {
			
			// loadOnce becomes true when the first preload starts. After that, the dust and the
			// preload are skipped when the intro replays on return from the armory.
			if(!loadOnce)
				TitleDust.SetActive(true);

			RightTitle.transform.DOLocalMove(new Vector3(375, 0, 0), 0.5f, false).SetEase(Ease.OutBounce);
			LeftTitle.transform.DOLocalMove(new Vector3(-375, 0, 0), 0.5f, false).SetEase(Ease.OutBounce).OnComplete(delegate {

				if(!loadOnce)
					StartCoroutine(loadLevel());
				
				// These shake tweens loop forever (-1) until they are killed.
				RightTitle.transform.DOShakePosition(0.5f, 5, 10, 90, false).SetLoops(-1);
				LeftTitle.transform.DOShakePosition(0.5f, 5, 10, 90, false).SetLoops(-1);
				TitleDust.SetActive(false);
				
			});
		});
		
		PlayBTN.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 250), 0.5f, false).SetEase(Ease.OutBounce);		//MOVE BUTTONS
		ArmoryBTN.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-322, 175), 0.5f, false).SetEase(Ease.OutBounce);
		ReviewBTN.GetComponent<RectTransform>().DOAnchorPos(new Vector2(322, 175), 0.5f, false).SetEase(Ease.OutBounce);
		inArmory = false;
	}
	
	public void LoadMainMenu()																//BACK TO MAIN - FROM ARMORY
	{
		SoundController.Static.PlayClickSound();
		// TitleAnim runs only after the slide-out completes, so the title and buttons animate back
		// in afterwards.
		Screens[1].GetComponent<RectTransform>().DOAnchorPos(ArmoryScreenPos, 0.5f, false).SetEase(Ease.OutCubic).OnComplete(TitleAnim);	//ANIMATE ARMORY SCREEN
	}

	public void openAchievements(){
		StanAsset.instance.ShowAchievements();	
	}

	public void openLeaderboards(){
		StanAsset.instance.ShowLeaderboad();
	}

	public void musicToggle(bool musicbool){												//TOGGLE BGM
		SoundController.Static.PlayClickSound();
		// This flips the current mute state; the bool argument is not used. The toggles and the
		// stored "bgm" value are then set from the source.
		SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute = !SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;
		Music.isOn = SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;
		Sound.isOn = SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
		SetBool("bgm", SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute);
	}

	public void soundToggle(bool soundbool){												//TOGGLE SFX
		SoundController.Static.PlayClickSound();
		SoundController.Static.gameObject.GetComponent<AudioSource>().mute = !SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
		Music.isOn = SoundController.Static.gameObject.transform.GetChild(0).GetComponent<AudioSource>().mute;
		Sound.isOn = SoundController.Static.gameObject.GetComponent<AudioSource>().mute;
		SetBool ("sfx", SoundController.Static.gameObject.GetComponent<AudioSource>().mute);
	}	

	public bool GetBool ( string name, bool defaultValue )
	{
		
		// The value counts as true only when it is stored as exactly 1. Any other stored int reads
		// as false.
		return 1 == PlayerPrefs.GetInt(name, defaultValue ? 1 : 0);
	}
	
	/// <summary>
	/// Returns false if PlayerPrefs throws, and true otherwise.
	/// </summary>
	public static bool SetBool ( string name, bool value )
	{
		try {
			PlayerPrefs.SetInt(name, value ? 1 : 0);
		} catch {
			return false;
		}
		return true;
	}
}
