using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the level: blocks (which carry zappers and coins) one after another, and decorations ahead
/// of the camera. Blocks and Decorations ask for a new one as an old one leaves the screen.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController Static;
	public bool isGameEnded, stopGameplay;
	public GameObject[] BlockPrefabs;
	public GameObject[] DecorationPrefabs;
	public float blockWidth;
	public float firstBlockX;
	public float decorationY;
	public int startBlocks = 3, startDecorations = 2;
	public List<GameObject> BlockList = new List<GameObject>();

	void Awake () {
		Static = this;
	}
	void Start () {
		for (int i = 0; i < startBlocks; i++)
			CreateNewBlock ();
		for (int i = 0; i < startDecorations; i++)
			CreateDecoration ();
	}
	public void CreateNewBlock()
	{
		if (isGameEnded)
			return;
		// Each block goes one block width after the last one.
		float x = BlockList.Count == 0 ? firstBlockX : BlockList [BlockList.Count - 1].transform.position.x + blockWidth;
		BlockList.Add ((GameObject)Instantiate (BlockPrefabs [Random.Range (0, BlockPrefabs.Length)], new Vector3 (x, 0, 0), Quaternion.identity));
	}
	public void CreateDecoration()
	{
		if (isGameEnded)
			return;
		float x = Camera.main.ViewportToWorldPoint (new Vector3 (1, 0, 0)).x + Random.Range (0f, 20f);
		Instantiate (DecorationPrefabs [Random.Range (0, DecorationPrefabs.Length)], new Vector3 (x, decorationY, 0), Quaternion.identity);
	}
	public void StopInstantiate()
	{
		isGameEnded = true;
	}
}
