/*
 * Keeps PlayerPrefs keys; ADDCOINS adds to the saved coin total, which starts at zero.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {
	public static string LEVELS_UNLOCK = "LEVELS_UNLOCK";
	public static string COINS = "COINS";

	public static void ADDCOINS (int coins) {
		PlayerPrefs.SetInt (COINS, PlayerPrefs.GetInt (COINS) + coins);
	}
}
