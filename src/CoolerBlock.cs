/*
 * Spins its object about the Z axis by rotationspeed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class CoolerBlock : MonoBehaviour {
	
	void Start () {
	
	}
	public float rotationspeed;
	void Update()
	{
		transform.Rotate (0, 0, rotationspeed * Time.deltaTime);
	}
}
