/*
 * Holds the player's health and guns. Awake shows only the chosen gun, Update turns a jump request
 * into a camera animation, and health reaching zero opens the resume page.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour {
	public static playercontroller Obj;
	public static bool Finalbulletnow;
	public Animator Playercamanim;
	public GameObject[] Allguns;
	public GameObject Finalbulletobj;
	public int Assignweapondamagevalue = 50;
	public float hitpoints = 100;
	public bool IsDead;

	void Awake () {
		Obj = this;
		Finalbulletnow = false;
		// Only the gun chosen on the upgrade page is carried.
		for (int i = 0; i < Allguns.Length; i++) {
			Allguns [i].SetActive (i == UpgradePage.CurrentGun);
		}
	}

	void Update () {
		if (UIcontrol.CheckJump) {
			Playercamanim.SetTrigger ("Jump");
			UIcontrol.Obj.DisableJumpe ();
		}
	}

	public void DamagePlayer (int damage) {
		hitpoints -= damage;
		// The bar fill is hitpoints over 100, so 50 damage from full gives 0.5. IsDead opens the
		// resume page only once.
		UIcontrol.Obj.Healthvalue.fillAmount = hitpoints / 100;
		if (hitpoints <= 0 && !IsDead) {
			IsDead = true;
			UIcontrol.Obj.ShowResuemPage ();
		}
	}

	public void Enablefinalbulletnow () {
		Finalbulletnow = true;
		Finalbulletobj.SetActive (true);
	}
}
