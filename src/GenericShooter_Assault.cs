using UnityEngine;

public class GenericShooter_Assault : genericShooter {
	// Keeps firing at its fire rate while the shoot button is held.
	protected override bool Triggerpressed () {
		return UIcontrol.Enableshoot;
	}
}
