using UnityEngine;

public class Decorations : MonoBehaviour {

	private GameController _GameController;

	// Use this for initialization
	void Start () {
	
		_GameController = FindObjectOfType<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// The allowance of -25 pixels lets the sprite go fully off screen before it is replaced.
		if (Camera.main.WorldToScreenPoint(transform.position).x < -25)
		{
			_GameController.CreateDecoration();
			Destroy(gameObject);
		}
	}
}
