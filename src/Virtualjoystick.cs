using UnityEngine;

public class Virtualjoystick : MonoBehaviour {
	// The finger on the shoot button; -1 for none.
	public static int Fingerid1 = -1;

	public static void StoreFingerId1 () {
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch (i).phase == TouchPhase.Began) {
				Fingerid1 = Input.GetTouch (i).fingerId;
			}
		}
	}
}
