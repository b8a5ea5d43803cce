using UnityEngine;

public class Currency {

	// The player's coins, kept under "Coins": spend takes the amount away, else it is added.
	public static void UpdateCoins (int amount, bool spend) {
		int coins = PlayerPrefs.GetInt ("Coins", 0);
		PlayerPrefs.SetInt ("Coins", spend ? coins - amount : coins + amount);
	}
}
