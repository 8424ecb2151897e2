/*
 * Moves a pipe sideways at the manager's speed and freezes it while the game is ended, stopped or
 * the player is idling. Once the pipe passes the left screen edge, it asks the manager for a new
 * pipe, drops the list's first entry and destroys itself. The stop flag makes this happen only
 * once.
 */
using System.Collections;
using UnityEngine;

public class Pipes : MonoBehaviour
{
	private PipeManager _manager;
	private GameController _controller;
	private bool stop;

	// Use this for initialization
	void Start()
	{
		_manager = FindObjectOfType<PipeManager>();
		_controller = FindObjectOfType<GameController>();
	}

	// Update is called once per frame
	void Update()
	{
		if (_controller.isGameEnded || _controller.stopGameplay || PlayerController.currentState == PlayerController.PlayerStates.Idling)
			return;

		transform.position += new Vector3(_manager.speed * Time.deltaTime, 0, 0);

		if (Camera.main.WorldToScreenPoint(transform.position).x < 0)
		{
			StartCoroutine(DelayDestroy());
		}
	}

	IEnumerator DelayDestroy()
	{
		if (stop)
			yield break;
		
		stop = true;

		_manager.CreatePipe();
		_manager.PipeList.RemoveAt(0);

		Destroy (gameObject);
	}
}
