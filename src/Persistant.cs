/*
 * Keeps one instance across scene loads, destroying any later duplicate in Awake, and reports the
 * cheapest entry in Prices.
 */
using UnityEngine;

public class Persistant : MonoBehaviour {
	public static Persistant Static;
	public int[] Prices;
	public int lowest;
	void Awake () {
		if (Static != null && Static != this) {
			Destroy (gameObject);
			return;
		} 
		Static = this;
		DontDestroyOnLoad (this);
	}
	void Start () {
	
	}
	public int LowestPrice()
	{
		// Prices needs at least one element; for {50, 20, 80} the scan leaves 20 in lowest and
		// returns it.
		lowest = Prices [0];
		for (int i = 0; i < Prices.Length; i++) {
			if (lowest >= Prices [i]) {
				lowest = Prices [i];
			}
		}
		return lowest;
	}
}
