using UnityEngine;

/// <summary>
/// Scrolls the texture of its renderer's material while enabled. speed is in texture widths per
/// second.
/// </summary>
public class UVScrolling : MonoBehaviour {
	public float speed;

	void Update () {
		GetComponent<Renderer> ().material.mainTextureOffset += new Vector2 (speed * Time.deltaTime, 0);
	}
}
