/*
 * Moves a single foreground object along its x axis at speed units per second. Once it passes the
 * screen's left edge, it is replaced by a random prefab spawned 30 units beyond the right edge.
 * Movement halts while the game has ended, gameplay is stopped or the player is in next_stage.
 */
using UnityEngine;

public class Foreground : MonoBehaviour {

	public GameObject[] ForeGrounds;
	/// <summary>
	/// CreateForeground overwrites this reference, so the old object must be destroyed before a new
	/// one is made, as Update does.
	/// </summary>
	private GameObject obj;
	public float speed;

	private GameController _gameController;

	void Awake()
	{
		_gameController = FindObjectOfType<GameController>();
	}

	void Start()
	{
		CreateForeground();
	}
	void Update()
	{
		if (_gameController.isGameEnded || _gameController.stopGameplay ||PlayerController.currentState ==  PlayerController.PlayerStates.next_stage)
			return;
		obj.transform.Translate (Time.deltaTime * speed, 0, 0);

		if (Camera.main.WorldToScreenPoint (obj.transform.position).x < -5) {
			Destroy (obj);
			CreateForeground ();
		}
	}
	public void CreateForeground()
	{
		var i = Random.Range (0, ForeGrounds.Length);
		// Converts the screen's pixel width to a world x to find the right edge of the view.
		float rightEdgeX = Camera.main.ScreenToWorldPoint (new Vector3 (Camera.main.pixelWidth, 0, 0)).x;
		obj = (GameObject)Instantiate (ForeGrounds[i], new Vector3 (rightEdgeX+30, 8, -2), Quaternion.identity);
	}
}
