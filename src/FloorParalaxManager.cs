/*
 * Keeps a row of floor sprites in ParaList, ordered left to right. When the head's position passes
 * the left screen edge it is destroyed, and a random prefab is chained onto the tail.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorParalaxManager : MonoBehaviour {

	public GameObject[] floorparalaxs;
	public float speed;

	private GameController _gameController;

	public List<SpriteRenderer> ParaList = new List<SpriteRenderer>();

	void Awake()
	{
		_gameController = FindObjectOfType<GameController>();
	}
	void Update()
	{
		// ParaList[0] is read with no empty check, so the list needs at least one tile from the
		// start.
		if (Camera.main.WorldToScreenPoint(ParaList[0].transform.position).x < 0)
		{
			Destroy (ParaList [0].gameObject);
			ParaList.RemoveAt (0);
			
			CreateFloorPara ();
		}
	}
	public void CreateFloorPara()
	{
		// Once the game has ended or gameplay is stopped, no tile is added and the row only
		// shrinks.
		if (_gameController.isGameEnded || _gameController.stopGameplay)
			return;
		var i = Random.Range (0,floorparalaxs.Length);
		GameObject newPara = Instantiate (floorparalaxs [i], new Vector3(-50, -3.5f, 1), Quaternion.identity) as GameObject;
		// Placed one sprite width after the last tile's x; for example, last at 20 with a new
		// width of 12 gives 32.
		var nextX = ParaList [ParaList.Count - 1].gameObject.transform.position.x + (newPara.GetComponent<SpriteRenderer> ().bounds.max.x- newPara.GetComponent<SpriteRenderer> ().bounds.min.x);
		newPara.transform.position = new Vector3 (nextX, -3.5f, 1);
		ParaList.Add (newPara.GetComponent<SpriteRenderer>());
	}

}
