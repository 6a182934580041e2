/*
 * Turns the Canvas, its raycaster and its scaler on and off together with this object, so a hidden
 * canvas neither draws nor takes clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvashandler : MonoBehaviour {
	void OnEnable () 
	{
		GetComponent<Canvas> ().enabled = true;
		GetComponent<GraphicRaycaster> ().enabled = true;
		GetComponent<CanvasScaler> ().enabled = true;
	}
	void OnDisable () 
	{
		GetComponent<Canvas> ().enabled = false;
		GetComponent<GraphicRaycaster> ().enabled = false;
		GetComponent<CanvasScaler> ().enabled = false;
	}
}
