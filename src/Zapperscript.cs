/*
 * Enables one randomly chosen zapper, turns the group by a random multiple of 90 degrees, and
 * destroys it once it is more than 20 units left of the player.
 */
using UnityEngine;

public class Zapperscript : MonoBehaviour {

	public GameObject[] Zappers;
	int i;

	void Start ()
	{
		i = Random.Range(0, 3);
		Activate (i);
		// Integer Random.Range excludes its upper bound, so this turns by 0, 90, 180 or 270
		// degrees.
		transform.Rotate (0, 0, 90 * Random.Range (0, 4));
	}

	void Activate (int i)
	{
		if(i == 3)
		{
			return;
		}
		Zappers[i].SetActive(true);
	}
	void Update ()
	{
		if (transform.position.x < PlayerController.Static.transform.position.x - 20)
		{
			Destroy(gameObject);
		}	
	}
}
