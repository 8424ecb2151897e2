using UnityEngine;

public class QuickGizmo : MonoBehaviour {

	[Range(0, 50)]
	public float width = 1;

	void OnDrawGizmos() {
		// Flat box with a depth of 0.0001 so it reads as a 2D outline.
		Gizmos.DrawWireCube(transform.position, new Vector3(width, 1, 0.0001f)); //1 unit so that Y axis stays one unit high
	}
}
