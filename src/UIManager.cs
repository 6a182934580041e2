using UnityEngine;

public class UIManager : MonoBehaviour {
	public static UIManager Obj;
	public static bool isFromIngame;
	public GameObject Menupage;
	public LevelselectionPage Levelselection;
	public LoadingPageNew Loadingpage;

	void Awake () {
		Obj = this;
	}

	void Start () {
		// A level left from its pause page leaves the time scale at 0.
		Time.timeScale = 1;
		// Back from a level, the level selection opens instead of the menu.
		if (isFromIngame) {
			isFromIngame = false;
			Menupage.SetActive (false);
			Levelselection.Open ();
		} else {
			ShowMenuPage ();
		}
	}

	public void ShowMenuPage () {
		Menupage.SetActive (true);
		Levelselection.Close ();
	}

	public void ShowLoadingPage () {
		Loadingpage.Open ();
	}
}
