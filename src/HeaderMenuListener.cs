using UnityEngine;

/// <summary>
/// Sits on the object tagged Header in the menus and shows the player's coins.
/// </summary>
public class HeaderMenuListener : MonoBehaviour {
	public string coinsText;

	public void updateCoins()
	{
		coinsText=GameConstants.getCoins().ToString();
		Debug.Log("coins. "+coinsText);
	}
}
