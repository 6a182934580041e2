using UnityEngine;

public class UpgradePage : MonoBehaviour {
	// The gun in use: an index into playercontroller.Allguns, UIcontrol.Allsniperscopes and Finalbullet.Allweapons.
	public static int CurrentGun;
}
