/*
 * Fades the splash logo in and keeps the screen awake, then loads the Mainmenu scene after two
 * seconds or as soon as the mouse button is held; Escape quits.
 */
using UnityEngine;

public class SpalshScreen : MonoBehaviour {

	public GameObject logo;
	// Use this for initialization
	void Start () {
	
		Invoke("loadMenuLevel", 2f);
		iTween.FadeTo(logo,1f,1f);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	void loadMenuLevel()
	{

		Application.LoadLevel("Mainmenu");
	}

	void Update()
	{


		if (Input.GetKey (KeyCode.Mouse0))
		{

			loadMenuLevel();

		}

		if (Input.GetKey (KeyCode.Escape)) {
			
			Application.Quit ();
		}
	}
}
