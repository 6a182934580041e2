/*
 * Moves the player to this object's position at Start and draws a green sphere marking that spot
 * in the editor.
 */
using UnityEngine;

public class Setplayerposition : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (playercontroller.Obj){
			playercontroller.Obj.transform.position = (transform.position);
		}
	}
	void OnDrawGizmos(){
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position,1);
	}


}
