/*
 * Shortly after being enabled, deals 30 damage and shakes the player camera if the player is
 * within 11 units and the final bullet is not active.
 */
using UnityEngine;

public class Checkexplosion : MonoBehaviour {
	float dist;
	void OnEnable () 
	{
		Invoke("CheckPlayer",0.01f);
	}
	void CheckPlayer()
	{
		dist = Vector3.Distance (transform.position, playercontroller.Obj.transform.position);
		if (dist < 11 && !playercontroller.Finalbulletnow) 
		{
			playercontroller.Obj.DamagePlayer (30);
			playercontroller.Obj.Playercamanim.SetTrigger ("Shake");
		}
	}
}
