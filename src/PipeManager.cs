/*
 * Spawns a random pipe prefab and chains it after the last entry in PipeList, leaving a random
 * gap. No pipe is made after the game ends or while gameplay is stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class PipeManager : MonoBehaviour {

	public GameObject[] Pipeobjs;
	public float speed;
	
	private GameController _gameController;
	
	public List<SpriteRenderer> PipeList = new List<SpriteRenderer>();
	
	void Awake()
	{
		_gameController = FindObjectOfType<GameController>();
	}
	// Use this for initialization
	void Start () {
		// Writes two fixed name strings to PlayerPrefs on every start.
		PlayerPrefs.SetString ("Programmer", "Alex Sample");
		PlayerPrefs.SetString ("Artist", "Jordan Example");
	}
	
	public void CreatePipe()
	{
		if (_gameController.isGameEnded || _gameController.stopGameplay)
			return;
		var i = Random.Range (0,Pipeobjs.Length);
			// Spawned 100 units past the viewport's right edge, then moved once its sprite bounds
			// are known.
			GameObject newPipe = Instantiate (Pipeobjs [i],new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(1,1,1)).x+100, 8, -1.8f), Quaternion.identity) as GameObject;
			
			// PipeList must hold at least one pipe. For example, last x 40, width 6 and a random 5
			// give nextX 51, and 10 more puts the pipe at 61.
			var nextX = PipeList [PipeList.Count - 1].gameObject.transform.position.x + (newPipe.GetComponent<SpriteRenderer> ().bounds.max.x- newPipe.GetComponent<SpriteRenderer> ().bounds.min.x);
			nextX += Random.Range(0f, 20f);
			newPipe.transform.position = new Vector3 (nextX +10, 8, -1.8f);
			PipeList.Add (newPipe.GetComponent<SpriteRenderer>());
	}

}
