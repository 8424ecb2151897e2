/*
 * Once its floor tile's position passes the left screen edge, waits half a second, then asks
 * FloorParalaxManager for a new tile, drops the list head and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class FloorParalax : MonoBehaviour {

	private FloorParalaxManager _manager;
	private bool stop = false;
	// Use this for initialization
	void Start () {
	
		_manager = FindObjectOfType<FloorParalaxManager>();
	}
	
	void Update () {
		if (Camera.main.WorldToScreenPoint(transform.position).x < 0)
		{
			StartCoroutine (DelayDestroy());
		}
	}

	IEnumerator DelayDestroy()
	{
		yield return new WaitForSeconds (0.5f);
		// Update starts a new coroutine every frame while the tile is off screen, so this flag
		// lets only the first one to finish do the work.
		if (!stop) {
			stop = true;
			_manager.CreateFloorPara ();
			_manager.ParaList.RemoveAt (0);
			Destroy (gameObject);
		}
	}
}
