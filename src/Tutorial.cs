/*
 * Runs the level-1 tutorial, showing one instruction at a time and unlocking input buttons step by
 * step. Start blocks taps on every control, hides jump and crouch, and shows the first text.
 * Enabletexts, Enableshootnow, Enablezoomoutbutton and EnableCrouchbutton each advance a step, and
 * Enabelallbuttons restores full control.
 */
using UnityEngine;
using System.Collections;using UnityEngine.UI;
public class Tutorial : MonoBehaviour {
	public static Tutorial Obj;
	public Image Pausebtn;
	public Image Joystickbtn;
	public Image Shootbtn;
	public Image Zoombtn;
	public Image Crouchbtn;
	public Image Jumpbtn;
	public int count;
	public GameObject[] Alltutorialtexts;
	public bool Disablejoystick;
	// Use this for initialization
	void Awake () {
		// On any other level the object turns itself off before Obj is assigned, so callers must
		// check Obj first.
		if (LevelselectionPage.CurrentLevel != 1){
			gameObject.SetActive(false);
			return;
		}
		Obj = this ;
	}
	void Start () {
		Pausebtn.raycastTarget = false;
		Joystickbtn.raycastTarget = false;
		Shootbtn.raycastTarget = false;
		Zoombtn.raycastTarget = false;
		Crouchbtn.raycastTarget = false;
		Jumpbtn.raycastTarget = false;
		Jumpbtn.enabled = false;
		Crouchbtn.enabled = false;
		Enabletexts(0);
	}	
	
	/// <summary>
	/// Num must be a valid index into Alltutorialtexts. Hiding every text first leaves exactly one
	/// visible.
	/// </summary>
	public void Enabletexts(int Num){
		Disablealltexts();
		Alltutorialtexts[Num].SetActive(true);
		// Step 3 also unlocks the zoom button, while other steps leave button state as it was.
		if (Num == 3){
			Zoombtn.raycastTarget = true;
		}
	}

	public void Disablealltexts(){
		for(int i=0;i<Alltutorialtexts.Length;i++){
			Alltutorialtexts[i].SetActive(false);
		}
	}
	public void Enableshootnow(){
		Enabletexts(2);
		count=2;
		Shootbtn.raycastTarget = true;
		// This flag is set while shooting is taught and is cleared only by Enabelallbuttons.
		Disablejoystick=true;
	}
	public void Enablezoomoutbutton(){
		Enabletexts(4);
		count=4;
		Zoombtn.raycastTarget = true;
	}

	public void EnableCrouchbutton(){
		Crouchbtn.enabled = true;
		Crouchbtn.raycastTarget = true;
	}

	public void Enabelallbuttons(){
		Pausebtn.raycastTarget = true;
		Joystickbtn.raycastTarget = true;
		Shootbtn.raycastTarget = true;
		Zoombtn.raycastTarget = true;
		Crouchbtn.raycastTarget = true;
		Jumpbtn.raycastTarget = true;
		Jumpbtn.enabled = true;
		Crouchbtn.enabled = true;
		Disablejoystick = false;
	}
}
