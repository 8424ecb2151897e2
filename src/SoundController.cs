using UnityEngine;

/// <summary>
/// Plays the game's sounds. Its own AudioSource plays the effects and the AudioSource on its first
/// child plays the music. The first instance survives scene loads; a later copy destroys itself.
/// </summary>
public class SoundController : MonoBehaviour {
	public static SoundController Static;
	public AudioClip ClickSound;

	void Awake () {
		if (Static != null && Static != this) {
			Destroy (gameObject);
			return;
		}
		Static = this;
		DontDestroyOnLoad (this);
	}
	void Start () {
		transform.GetChild (0).GetComponent<AudioSource> ().Play ();
	}
	public void PlayClickSound()
	{
		GetComponent<AudioSource> ().PlayOneShot (ClickSound);
	}
}
