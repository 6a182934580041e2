using UnityEngine;
using UnityEngine.AI;

public class DinoBehavior : MonoBehaviour {
	public Animator Anim;
	public NavMeshAgent _Agent;
	public float Health = 100;

	void Start () {
		// Detached from its level, as the animals are, so a hit finds it as the root.
		transform.parent = null;
	}

	public void CheckHealth (float damage, bool isheadshot = false) {
		if (Health <= 0) {
			return;
		}
		Health -= damage;
		if (Health <= 0) {
			DeathAnim ();
		}
	}

	public void DeathAnim () {
		Anim.SetTrigger ("Die");
		_Agent.enabled = false;
	}
}
