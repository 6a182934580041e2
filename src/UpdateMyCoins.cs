/*
 * Shows the saved coin total on Start; Obj points at the last instance to wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMyCoins : MonoBehaviour {
	public static UpdateMyCoins Obj;
	public Text Coinstext;

	void Awake () {
		Obj = this;
	}

	void Start () {
		UpdateCoins ();
	}

	public void UpdateCoins () {
		Coinstext.text = PlayerPrefs.GetInt (StoreManager.COINS).ToString ();
	}
}
