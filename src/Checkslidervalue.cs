/*
 * Stores look sensitivity in PlayerPrefs, defaulting to 5, and mirrors it into the static
 * Sensitivityvalue for other scripts. The slider shows the stored value when enabled and writes it
 * back when changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checkslidervalue : MonoBehaviour {
	public static int Sensitivityvalue =5;
	public static string SensitivityVal = "SensitivityVal";
	public Slider _Slidervalue;

	
	//DAta Storing or retriving

	void Awake()
	{
			if (!PlayerPrefs.HasKey (SensitivityVal)) 
			{
			PlayerPrefs.SetInt (SensitivityVal,5);
		}
		Sensitivityvalue = PlayerPrefs.GetInt (SensitivityVal);
	}
	void OnEnable () 
	{
			_Slidervalue.value = PlayerPrefs.GetInt (SensitivityVal);
			Sensitivityvalue = PlayerPrefs.GetInt (SensitivityVal);
	}
	public void CheckSlidervaluefunc()
	{
		// The slider value is rounded up before storing: 3.2 is saved as 4.
		PlayerPrefs.SetInt (SensitivityVal,Mathf.CeilToInt(_Slidervalue.value));
		Sensitivityvalue = PlayerPrefs.GetInt (SensitivityVal);
		Debug.Log ("_SLider value "+_Slidervalue.value+" Sensitivity : "+Sensitivityvalue);
	}
}
