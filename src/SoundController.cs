using UnityEngine;

public class SoundController : MonoBehaviour {
	public static SoundController instance;
	public AudioSource InGameSound;

	void Awake () {
		// One is kept across scene loads; the menu's copy is dropped when it comes back.
		if (instance && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		instance.InGameSound.Play ();
	}

	public void StopSound (AudioSource source) {
		source.Stop ();
	}
}
