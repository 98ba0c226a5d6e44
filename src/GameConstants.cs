using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs.
/// </summary>
public static class GameConstants {
	public static int getCoins()
	{
		return PlayerPrefs.GetInt("Coins");
	}

	public static void updateCoins(int coins)
	{
		PlayerPrefs.SetInt("Coins",coins);
	}
}
