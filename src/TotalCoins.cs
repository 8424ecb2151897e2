using UnityEngine;

/// <summary>
/// The coins banked over all runs, kept in PlayerPrefs under "TotalCoins", the key that the
/// game-over screen adds each run's coins to.
/// </summary>
public class TotalCoins : MonoBehaviour {
	public static TotalCoins Static;

	void Awake () {
		Static = this;
	}
	public int getCoinCount()
	{
		return PlayerPrefs.GetInt ("TotalCoins", 0);
	}
	public void SubtractCoins(int coins)
	{
		PlayerPrefs.SetInt ("TotalCoins", getCoinCount () - coins);
	}
}
