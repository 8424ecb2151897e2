using UnityEngine;

/// <summary>
/// Keeps the camera at the player's x plus offset while enabled.
/// </summary>
public class Camerafollow : MonoBehaviour {
	public Transform player;
	public float offset;

	void LateUpdate () {
		transform.position = new Vector3 (player.position.x + offset, transform.position.y, transform.position.z);
	}
}
