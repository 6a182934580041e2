/*
 * Each time the object is enabled it pops in from zero scale with an ease-out-back after
 * delayvalue seconds; disabling stops the tween and restores full scale for next time.
 */
using UnityEngine;

public class Buttonanim : MonoBehaviour {
	public float delayvalue = 1;
	void OnEnable () 
	{
		iTween.ScaleFrom (this.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "delay", delayvalue, "easetype", "easeoutback"));
	}
	void OnDisable()
	{
		this.transform.localScale = Vector3.one;
		iTween.Stop (this.gameObject);
	}
}
