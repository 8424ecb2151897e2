/*
 * Stops game time but still moves this object to (2, 0, 0) over one second, because iTween is told
 * to ignore the time scale.
 */
using UnityEngine;

public class TweenTest : MonoBehaviour
{
	
	void Start ()
	{
		Time.timeScale = 0;
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(2,0,0), "time", 1.0f, "ignoretimescale", true));
	}

	void Update ()
	{
	
	}
}
