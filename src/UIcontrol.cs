/*
 * Runs the in-level HUD and flow of a hunting level, from start to the win, fail or revive page.
 * Per-level settings (timer, objective, cause text, reward) are read from arrays indexed by
 * LevelselectionPage.CurrentLevel - 1, and kill and organ targets come from LevelTargetList.Obj. A
 * countdown in LateUpdate opens the revive page at zero. FixedUpdate then drains a 5-second revive
 * timer and fails the level unless a rewarded video calls Resumegame. X-ray mode is a fill gauge
 * driven by InvokeRepeating, and its lighting is applied every physics step. Static flags and
 * counters are shared with other scripts and reset in Awake, and tutorial steps advance through
 * the Tutorial's count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIcontrol : MonoBehaviour
{
	public static int Levelselected = 1;
	/// <summary>
	/// Set by the button handlers below and read elsewhere; Awake clears the first three, while
	/// CheckJump is set by CheckJumpfunc and cleared by DisableJumpe.
	/// </summary>
	public static bool Enableshoot, Enablezoom, CheckCrouch, CheckJump;
	public static float Changefieldview = 30f;
	public Image Crosshair, Sniperscope;


	/// <summary>
	/// Points to the most recently awakened instance, so other scripts can reach the HUD through
	/// UIcontrol.Obj.
	/// </summary>
	public static UIcontrol Obj;
	/// <summary>
	/// Static counters outlive a scene reload, so Awake zeroes them; Settarget shows them against
	/// the targets and the end pages show them as totals.
	/// </summary>
	public static int Leveltarget;
	public static int Noofenemieskilled;
	public static int Noofheadshots;
	public static int HeadTarget;
	public static int NoBrainShot;
    public static int NoLungShot;
    public static int NoHeartShot;
	public GameObject Allcontrols, Levelcompleteset, Levelfailset, Pauseset, Resumepageset, Loadingset, Mapset;
	public Text Totalkills, Totalheadshots, Totalreward;
	public Text Nextbuttontext;
	/// <summary>
	/// Per-level arrays are indexed by CurrentLevel - 1, so level 1 reads element 0 and each array
	/// needs at least as many entries as there are levels.
	/// </summary>
	public int[] LevelHealthvalues;
	public int[] LevelRewardvalues;
	public Image Levelstatustitle;
	public Sprite Levelcompletespr, Levelfailspr;
	public Image Healthvalue;
	public Text Targettext, HeadTargetText;
	public Image Hiteffect, Resumefillimg;
	public Sprite Bloodlevel1, Bloodlevel2, Bloodlevel3;
	public Sprite[] Allsniperscopes;
	public int Resumecount;

	/// <summary>
	/// LevelTimervalue is the level countdown in seconds; Start overwrites it from Timervalues and
	/// Resumegame resets it to 60. timervalue is the 5-second revive countdown. XraymodeTimerVal is
	/// subtracted from the gauge on each tick: +1 drains it and -1 refills it.
	/// </summary>
	private float LevelTimervalue = 60f, timervalue = 5f, XraymodeTimerVal = 1f;
	/// <summary>
	/// X-ray gauge on a 0 to 100 scale; the fill image shows fillAmt / 100.
	/// </summary>
	private float fillAmt = 100f;
	public bool Isresumepageopened;
	private Tutorial _Tutorialref;
	public AudioSource Ambiencesource, Othersoundsource;
	public AudioClip[] Othersoundclips;
	
	public GameObject Unlockallgunsbtn, Unlockalllevelsbtn;
	public GameObject Chopperalertmessageobj, Headshotobj;
	public GameObject Tutorialobj;
	public GameObject Causetextobj;
	public Slider _slidervalue;
	public int[] Timervalues;
	public Text Timertext;
	public string[] Levelobjectives;
	public string[] AllLevelCausetexts;
	public Text LevelObjectivetext;
	public Text Levelcausetext;
	public Camera HealthCam, MainCam;
	public Text Loadingtext;
	public string[] RandomLoadingtexts;
	public bool IsTouch;
	public Slider _Zoomslider;

	public GameObject TargetPage;
	public Image TargetImage, HeadImage;
	public Sprite[] AnimaImages;
	public Text TargetText, HeadShotText;
	public static bool isFinalBullet, isBulletHit;

	public List<GameObject> AllAnimalList;
	public GameObject[] AllAnimals;
	public static bool isCharacterCam;
	public Text BulletCountTxt,BodyText;
	public Image[] BulletImgaes;
	public List<Image> BulletImgsList;
	public GameObject OutofAmmo;
	private bool isXRayModeOn;
	public Image XrayModeFillImage;
	public Light DirectionLight;
	/// <summary>
	/// Lighting values saved at startup so FixedUpdate can restore them when x-ray mode ends.
	/// </summary>
	private Color directionOriginalColor, Skyboxcolor, LightColor;

	public Sprite Brain, Lungs, Heart;

	public Image OrganImg;
	public GameObject XrayButton;

	public Material skyboxMat;

	public static int TotalAnimalCount;
	public bool isLevelFail;

	public Text TargetTextName;
	private float Min;
	private float Sec;
	public static int Sensitivityvalue;
	public static float diffval;
	private string niceTime;
	/// <summary>
	/// Never assigned in this class, so it stays 0 and CheckBulletCount always works on the first
	/// remaining bullet image.
	/// </summary>
	private int BulletNo;

	void Awake()
	{
		Obj = this;
		isCharacterCam = false;
		Leveltarget = 0;
		Noofenemieskilled = 0;
		Noofheadshots = 0;
		TotalAnimalCount = 0;
		Enableshoot = Enablezoom = CheckCrouch = false;
		OutofAmmo.SetActive(false);
		isFinalBullet = false;
		isBulletHit = false;
		isLevelFail = false;
		isXRayModeOn = false;
		NoHeartShot = NoLungShot = NoBrainShot = 0;

		// A light set in the inspector wins; otherwise a scene object named "Directional Light" is
		// looked up, and its colour is stored for restoring after x-ray mode.
		if(DirectionLight != null)
		{
			directionOriginalColor = DirectionLight.color;
		}
		else if(GameObject.Find("Directional Light"))
		{
			DirectionLight = GameObject.Find("Directional Light").GetComponent<Light>();
			directionOriginalColor = DirectionLight.color;
		}

		// Captured before any x-ray step changes them, so the values restored later are the
		// scene's originals.
		LightColor = RenderSettings.ambientSkyColor;

		skyboxMat = RenderSettings.skybox;
	}

	// Use this for initialization
	void Start ()
	{
		Sniperscope.enabled = false;

		Invoke("Settarget", 1f);

		// The scope sprite follows the equipped gun index, so Allsniperscopes needs one entry per
		// gun.
		Sniperscope.sprite = Allsniperscopes[UpgradePage.CurrentGun];

		if(Tutorial.Obj)
		{
			_Tutorialref = Tutorial.Obj;
		}

		Ambiencesource.Play();
		Chopperalertmessageobj.SetActive(false);

		// For example, level 3 reads index 2 of Timervalues, Levelobjectives and
		// AllLevelCausetexts.
		LevelTimervalue = Timervalues[LevelselectionPage.CurrentLevel - 1];

		LevelObjectivetext.text = Levelobjectives[LevelselectionPage.CurrentLevel - 1];

		Levelcausetext.text = AllLevelCausetexts[LevelselectionPage.CurrentLevel - 1];

		if(LevelselectionPage.CurrentLevel == 1)
		{
			Tutorialobj.SetActive(true);
		}

		if(LevelTargetList.Obj)
		{
			Leveltarget = LevelTargetList.Obj.TargetKills;
			HeadTarget = LevelTargetList.Obj.HeadTarget;
		}

		Invoke("ShowTargetPage",0.3f);

		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.InGame,LevelselectionPage.CurrentLevel,0);
		}

		if(SoundController.instance)
		{
			SoundController.instance.StopSound(SoundController.instance.InGameSound);
		}

		// The first organ target above zero picks the organ icon. With BrainTarget 0 and
		// LungsTarget 2, the lungs sprite is shown. With no organ target, the X-ray button is
		// hidden.
		if(LevelTargetList.Obj.BrainTarget > 0)
		{
			XrayButton.SetActive(true);
			OrganImg.sprite = Brain;
		}
		else if(LevelTargetList.Obj.LungsTarget > 0)
		{
			XrayButton.SetActive(true);
			OrganImg.sprite = Lungs;
		}
		else if(LevelTargetList.Obj.HeartTarget > 0)
		{
			XrayButton.SetActive(true);
			OrganImg.sprite = Heart;
		}
		else
		{
			XrayButton.SetActive(false);
		}
	}

	public void LoadBulletImages()
	{
		// The guard stops a second call from adding duplicates while bullets remain; once the list
		// is empty, a call refills it with every image and resets each to opaque white.
		if(BulletImgsList.Count > 0)
			return;
		
		for(int i=0;i<BulletImgaes.Length;i++)
		{
			BulletImgsList.Add(BulletImgaes[i]);
			BulletImgsList[i].color = Color.white;
		}
	}

	/// <summary>
	/// The objective text uses the first target above zero, in the order head, brain, lungs, heart,
	/// then a plain kill count. AnimalName is appended straight after the number with no separator,
	/// and an empty name switches to the generic "animals" wording.
	/// </summary>
	void ShowTargetPage()
	{
		TargetPage.SetActive(true);

		if(LevelTargetList.Obj.HeadTarget > 0)
		{
			if(LevelTargetList.Obj.AnimalName.Length > 0)
			{
				TargetText.text = "Hunt "+ LevelTargetList.Obj.TargetKills + LevelTargetList.Obj.AnimalName + '\n' + "with "+LevelTargetList.Obj.HeadTarget+" head shot only";
			}
			else
			{
				TargetText.text = "Eliminate "+ LevelTargetList.Obj.TargetKills + " animals" + '\n' + " with head shot only";
			}
		}
		else if(LevelTargetList.Obj.BrainTarget >0)
		{
			if(LevelTargetList.Obj.AnimalName.Length > 0)
			{
				TargetText.text = "Eliminate "+LevelTargetList.Obj.TargetKills + LevelTargetList.Obj.AnimalName +'\n'+"with "+LevelTargetList.Obj.BrainTarget+" Brain shot only";
			}
			else
			{
				TargetText.text = "Hunt "+LevelTargetList.Obj.TargetKills + " animals with "+LevelTargetList.Obj.BrainTarget+"  Brain Shot";
			}
		}
		else if(LevelTargetList.Obj.LungsTarget >0)
		{
			if(LevelTargetList.Obj.AnimalName.Length > 0)
			{
				TargetText.text = "Hunt "+ LevelTargetList.Obj.TargetKills + LevelTargetList.Obj.AnimalName+'\n'+"with "+LevelTargetList.Obj.LungsTarget+" Lung shot only";
			}
			else
			{
				TargetText.text = "Eliminate "+LevelTargetList.Obj.TargetKills + " animals with "+LevelTargetList.Obj.LungsTarget+"  Lung Shot";
			}
		}
		else if(LevelTargetList.Obj.HeartTarget >0)
		{
			if(LevelTargetList.Obj.AnimalName.Length > 0)
			{
				TargetText.text = "Hunt "+LevelTargetList.Obj.TargetKills + LevelTargetList.Obj.AnimalName +'\n'+"with "+LevelTargetList.Obj.HeartTarget+" Heart shot only";
			}
			else
			{
				TargetText.text = "Eliminate "+LevelTargetList.Obj.TargetKills + " animals with "+LevelTargetList.Obj.HeartTarget+"  Heart shot";
			}
		}
		else if(LevelTargetList.Obj.AnimalName.Length > 0)
		{
			TargetText.text = "Eliminate "+LevelTargetList.Obj.TargetKills + LevelTargetList.Obj.AnimalName+'\n'+ "with in given time to complete mission";
		}
		else
		{
			TargetText.text = "Hunt "+LevelTargetList.Obj.TargetKills + " animals "+'\n'+"with in given time to complete mission";
		}
	}

	public void CloseTargetPage()
	{
		TargetPage.SetActive (false);
	}

	void FixedUpdate ()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. The count falls from 5 to 0
		// while the fill image goes from 1 to 0. At zero, the page is hidden and the level fails,
		// and the 5 is restored for the next revive.
		if(Isresumepageopened)
		{
			timervalue-= Time.deltaTime;
			Resumefillimg.fillAmount = timervalue/5f;
			if(timervalue <= 0)
			{
				timervalue = 5f;
				HideResumepage();
				ShowLevelFail();
			}
		
		}

		// The x-ray state is applied on every physics step, not only when it toggles, so body-part
		// visibility and lighting are set again each step.
		if(isXRayModeOn)
		{
			EnableAndDisableXRayMode(true);
			DirectionLight.color = Color.black;
			RenderSettings.ambientSkyColor = new Color(0.35f,0.35f, 0.35f,1f);
		}
		else
		{
			EnableAndDisableXRayMode();
			DirectionLight.color = directionOriginalColor;
			RenderSettings.ambientSkyColor = LightColor;
		}
	}

	public void ShowBodyText(string Bodypart)
	{
		BodyText.text = Bodypart;
	}

	void LateUpdate()
	{
		// The level timer is frozen while the revive page is open, during the final bullet and
		// once the level has failed.
		if(Isresumepageopened || playercontroller.Finalbulletnow || isLevelFail)
			return;
		
		// For example, 75 seconds left gives Min 1 and Sec 15, so the text reads "1:15".
		if(LevelTimervalue > 0)
		{
			// It stops at 0, so the last text reads "0:00".
			LevelTimervalue = Mathf.Max(LevelTimervalue - Time.deltaTime, 0f);
			Min = Mathf.FloorToInt(LevelTimervalue/60f);
			Sec = Mathf.FloorToInt(LevelTimervalue - (Min*60f));
			niceTime = string.Format("{0:0}:{1:00}", Min, Sec);
			Timertext.text = niceTime;
		}
		else
		{
			// ShowResuemPage sets Isresumepageopened, so the guard above stops this branch from
			// running again on the next frame.
			ShowResuemPage();
		}
	}

	public void Settarget()
	{
		Targettext.text = Noofenemieskilled + " / " + Leveltarget;

		// Uses the same target priority as ShowTargetPage. When no special target is set, the
		// parent of HeadTargetText is hidden entirely.
		if(LevelTargetList.Obj.HeadTarget > 0)
		{
			TargetTextName.text = "HEAD SHOT";
			HeadTargetText.text = Noofheadshots + " / " + LevelTargetList.Obj.HeadTarget;
		}
		else if(LevelTargetList.Obj.BrainTarget > 0)
		{
			TargetTextName.text = "BRAIN SHOT";
			HeadTargetText.text = NoBrainShot + " / " + LevelTargetList.Obj.BrainTarget;
		}
		else if(LevelTargetList.Obj.LungsTarget >0)
		{
			TargetTextName.text = "LUNGS SHOT";
			HeadTargetText.text = NoLungShot + " / " + LevelTargetList.Obj.LungsTarget;
		}
		else if(LevelTargetList.Obj.HeartTarget >0)
		{
			TargetTextName.text = "HEART SHOT";
			HeadTargetText.text = NoHeartShot + " / " + LevelTargetList.Obj.HeartTarget;
		}
		else
		{
			TargetTextName.text = string.Empty;
			HeadTargetText.transform.parent.gameObject.SetActive(false);
		}
	}

	public void Shootnow()
	{
		Enableshoot = true;
		Virtualjoystick.StoreFingerId1();
	}

	public void Stopshootnow()
	{
		Enableshoot = false;
		// Setting -1 releases the finger the joystick stored in Shootnow; the first release during
		// tutorial step 2 moves it to step 3.
		Virtualjoystick.Fingerid1 = -1;
		if(_Tutorialref )
		{
			if(_Tutorialref.count == 2)
			{
				_Tutorialref.count = 3;
				_Tutorialref.Shootbtn.raycastTarget = false;
				_Tutorialref.Enabletexts (3);
			}
		}
	}

	public void SwitchOnXRayMode()
	{
		// Pressing the button again while x-ray mode is on is ignored. Ticks start after 0.2 s and
		// repeat every 0.25 s, draining 1 per tick, so a full gauge of 100 lasts 25 s.
		if(!isXRayModeOn)
		{
			isXRayModeOn = true;
			XraymodeTimerVal = 1f;
			CancelInvoke("XrayModeTimer");
			InvokeRepeating("XrayModeTimer",0.2f, 0.25f);
		}
	}

	void XrayModeTimer()
	{
		// The gauge is frozen, neither draining nor refilling, while the final bullet is in
		// flight.
		if(isFinalBullet)
			return;
		
		fillAmt = fillAmt - XraymodeTimerVal;
		XrayModeFillImage.fillAmount = fillAmt / 100f;

		// When drained, the ticks restart after 0.5 s with a step of -1, so the gauge refills by 1
		// per tick and takes 25 s from empty. If x-ray is switched on again mid-refill, it drains
		// from the current level.
		if(isXRayModeOn && fillAmt <= 0)
		{
			CancelInvoke("XrayModeTimer");
			InvokeRepeating("XrayModeTimer",0.5f, 0.25f);
			XraymodeTimerVal = -1f;
			isXRayModeOn = false;
			fillAmt = 0f;
		}
		else if(!isXRayModeOn && fillAmt >= 100f)
		{
			// The gauge is clamped at 100 and the ticks stop until x-ray mode is switched on
			// again.
			fillAmt = 100f;
			CancelInvoke("XrayModeTimer");
		}
	}

	public void CheckZoomstatus()
	{
		// Clip index 1 plays on zoom-in and index 0 on zoom-out. The tutorial moves from step 3 to
		// 4, and then from 4 to 5 on the next toggle.
		Enablezoom = !Enablezoom;
		if(Enablezoom)
		{
			Crosshair.enabled = false;
			Playothersoundsource(1);
		}
		else
		{
			Playothersoundsource(0);
			Crosshair.enabled = true;
		}

		if(_Tutorialref)
		{
			if(_Tutorialref.count == 3 )
			{
				_Tutorialref.count = 4;
				_Tutorialref.Zoombtn.raycastTarget = false;
				_Tutorialref.Disablealltexts();
				_Tutorialref.Invoke("Enablezoomoutbutton",2f);
			}
			else if(_Tutorialref.count == 4)
			{
				_Tutorialref.count = 5;
				_Tutorialref.Zoombtn.raycastTarget = false;
				_Tutorialref.Jumpbtn.enabled = true;
				_Tutorialref.Jumpbtn.raycastTarget = true;
				_Tutorialref.Enabletexts (7);
			}
		}
	}

	public void CheckCrouchStatus()
	{
		CheckCrouch = !CheckCrouch;
		if(CheckCrouch)
		{
			// Clip 5 plays when crouching and clip 6 when standing. The tutorial moves from step 6
			// to 7 on crouch and from 7 to 8 on standing, which also enables all buttons.
			if(playercontroller.Obj) playercontroller.Obj.Playercamanim.SetTrigger("Crouchmode");
			if(_Tutorialref)
			{
				if(_Tutorialref.count == 6)
				{
					_Tutorialref.count = 7;
					_Tutorialref.Enabletexts (6);
				}
			}
			Playothersoundsource(5);
		}
		else
		{
			if(playercontroller.Obj) playercontroller.Obj.Playercamanim.SetTrigger("Normalmode");

			if(_Tutorialref)
			{
				if(_Tutorialref.count == 7)
				{
					_Tutorialref.count = 8;
					_Tutorialref.Enabletexts (8);
					_Tutorialref.Crouchbtn.raycastTarget = false;
					_Tutorialref.Jumpbtn.enabled = true;
					_Tutorialref.Jumpbtn.raycastTarget = true;
					_Tutorialref.Enabelallbuttons ();
				}
			}
			Playothersoundsource(6);
		}
	}

	public void CheckBulletCount(int TotalAmmo,int currentammo)
	{
		// The counter shows loaded plus reserve ammo. Each call dims the first remaining bullet
		// image to 20% alpha and drops it from the list: starting with 5 images, 3 remain after
		// two calls.
		BulletCountTxt.text = (currentammo+TotalAmmo).ToString();
		if(BulletImgsList.Count > 0)
		{
			BulletImgsList[BulletNo].color = new Color(1f,1f,1f,0.2f);
			BulletImgsList.RemoveAt(BulletNo);
		}
	}

	public void CheckJumpfunc()
	{
		if(_Tutorialref)
		{
			if (_Tutorialref.count == 5) 
			{
				_Tutorialref.Crouchbtn.raycastTarget = true;
				_Tutorialref.Crouchbtn.enabled = true;
				_Tutorialref.count = 6;
				_Tutorialref.Enabletexts (5);
			}
		}
		// While crouched, the jump button stands the player up instead of jumping.
		if (CheckCrouch) 
		{
			CheckCrouchStatus ();
		} 
		else 
		{
			CheckJump = true;
		}
	}

	public void DisableAnimals(bool istrue = false)
	{
		for(int i=0;i<AllAnimalList.Count;i++)
		{
			// Null entries are skipped, so animals already destroyed do not break the loop.
			if(AllAnimalList[i] != null && AllAnimalList[i].GetComponent<AnimController>())
			{
				AllAnimalList[i].GetComponent<AnimController>().EnableAndDisableAll(istrue);
			}
		}
	}

	public void EnableAndDisableXRayMode(bool isshow = false)
	{
		for(int i=0;i<AllAnimalList.Count;i++)
		{
			if(AllAnimalList[i] != null && AllAnimalList[i].GetComponent<AnimController>())
			{
				// Only one organ is revealed, chosen by the same brain, lungs, heart priority.
				// With isshow true and no organ target, the animals are left unchanged.
				if(isshow && LevelTargetList.Obj.BrainTarget > 0)
				{
					AllAnimalList[i].GetComponent<AnimController>().ShowAndHideBoadyParts(true,false,false);
				}
				else if(isshow && LevelTargetList.Obj.LungsTarget > 0)
				{
					AllAnimalList[i].GetComponent<AnimController>().ShowAndHideBoadyParts(false,true,false);
				}
				else if(isshow && LevelTargetList.Obj.HeartTarget > 0)
				{
					AllAnimalList[i].GetComponent<AnimController>().ShowAndHideBoadyParts(false,false,true);
				}
				else if(!isshow)
				{
					AllAnimalList[i].GetComponent<AnimController>().ShowAndHideBoadyParts();
				}
			}
		}
	}

	public void DisableJumpe()
	{
		CheckJump = false;
	}

	public void CheckTouchStart()
	{
		IsTouch = true;
	}

	public void CheckTouchEnd()
	{
		IsTouch = false;
	}

	public void Showpauseset()
	{
		// A time scale of 0 makes Time.deltaTime 0 and stops FixedUpdate, which freezes the level
		// countdown, the revive countdown and anything using scaled waits.
		Time.timeScale = 0;
		Pauseset.SetActive(true);
	}

	public void Hidepauseset()
	{
		Time.timeScale = 1f;
		Pauseset.SetActive(false);
	}

	public void Gotohomenow()
	{
		// The integer Random.Range excludes its upper bound, so any index it returns is valid as
		// long as the array is not empty.
		Loadingtext.text = RandomLoadingtexts[Random.Range(0,RandomLoadingtexts.Length)];
		Loadingset.SetActive(true);
		UIManager.isFromIngame = true;
		SceneManager.LoadSceneAsync("Menu");
	}

	public void ShowLevelComplete()
	{
		// Restores the time scale in case the level ended while paused; CheckCash then shows the
		// totals and pays the level reward.
		Hidepauseset();
		Unlockallgunsbtn.SetActive(true);
		Unlockalllevelsbtn.SetActive(false);
		Allcontrols.SetActive(false);
		Levelcompleteset.SetActive(true);
		Debug.Log("Show levelcomplete page...");
		Nextbuttontext.text = "NEXT";

		Playothersoundsource(2);
		Ambiencesource.Stop();
		CheckCash();
		Causetextobj.SetActive(false);
	}

	public void ShowLevelFail()
	{
		// The guard makes this run once. Because isLevelFail is set before CheckCash, no reward is
		// paid and the unlock count does not change.
		if(isLevelFail)
			return;

		isLevelFail = true;
		Hidepauseset();
		DisEngageallAgents();
		Unlockallgunsbtn.SetActive(false);
		Unlockalllevelsbtn.SetActive(true);
		Allcontrols.SetActive(false);
		Levelfailset.SetActive(true);
		Nextbuttontext.text = "RETRY";

		Totalkills.text = Noofenemieskilled.ToString();
		Totalheadshots.text = Noofheadshots.ToString();
		Totalreward.text = "0";

		Playothersoundsource(3);
		Ambiencesource.Stop();
		CheckCash();
		Causetextobj.SetActive(false);
	}

	public void Playothersoundsource(int indexvalue)
	{
		// Othersoundclips must cover the indices 0 to 6 that this class uses.
		Othersoundsource.clip = Othersoundclips [indexvalue];
		Othersoundsource.Play ();
	}

	public void ShowResuemPage()
	{
		DisEngageallAgents ();
		// Each opening restarts the 5-second revive countdown that FixedUpdate drains, and the
		// animals are disabled while the page is up.
		timervalue = 5f;
		Resumepageset.SetActive (true);
		Isresumepageopened = true;

		Playothersoundsource(4);
		DisableAnimals(false);
	}

	public IEnumerator OutOfAmmo()
	{
		OutofAmmo.SetActive(true);
		// WaitForSeconds uses scaled time, so pausing during this message also delays the revive
		// page.
		yield return new WaitForSeconds(2f);
		OutofAmmo.SetActive(false);
		ShowResuemPage();
	}

	public void Watchvideobuttonclicked()
	{
		if(AdManager.instance)
		{
			// A completed video revives the player. Otherwise the page closes and the level fails.
			// Without an AdManager nothing happens, and the countdown still fails the level at
			// zero.
			AdManager.instance.ShowRewardVideoWithCallback((bool result) => 
				{
					if(result)
					{
						Resumegame();
					}
					else
					{
						HideResumepage();
						ShowLevelFail();
					}
				});
		}
	}

	public void WatchvideGetReward()
	{
		if(AdManager.instance)
		{
			AdManager.instance.ShowRewardVideoWithCallback((bool result) => 
				{
					if(result)
					{
						// Adds 1000 coins only when the video reports success.
						StoreManager.ADDCOINS(1000);

						if(UpdateMyCoins.Obj)UpdateMyCoins.Obj.UpdateCoins();
					}
				});
		}
	}

	public void HideResumepage()
	{
		Resumepageset.SetActive(false);
		Isresumepageopened = false;
	}

	public void Resumegame()
	{
		HideResumepage();
		playercontroller.Obj.IsDead = false;
		// The player comes back with 50 hitpoints and a 60-second timer, whatever the level's
		// entry in Timervalues.
		playercontroller.Obj.hitpoints = 50;
		Healthvalue.fillAmount =  playercontroller.Obj.hitpoints/100;
		LevelTimervalue = 60f;
		// The gun is reset only when the equipped gun, of either shooter type, has no ammo left; a
		// gun that still has ammo keeps its current state.
		if ((playercontroller.Obj.Allguns[UpgradePage.CurrentGun].GetComponent<GenericShooter_Assault> () &&
		     playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<GenericShooter_Assault> ().ammo <= 0) ||
		    (playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<genericShooter> () &&
		     playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<genericShooter> ().ammo <= 0)) 
		{
			if (playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<GenericShooter_Assault> ()) 
			{
				playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<GenericShooter_Assault> ().ResetGunAfterResume ();
			}
			if (playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<genericShooter> ()) 
			{
				playercontroller.Obj.Allguns [UpgradePage.CurrentGun].GetComponent<genericShooter> ().ResetGunAfterResume ();
			}
		}
		// Re-enables the animals that ShowResuemPage disabled.
		Obj.DisableAnimals(true);

		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.InGame,LevelselectionPage.CurrentLevel,0);
		}
	}
		
	public void DisEngageallAgents()
	{
		
	}

	public void EnableEngageallAgents()
	{
		
	}

	public void Showmoregamesfunc()
	{

	}

	private void CheckCash()
	{
		// A failed level already shows its counts and 0 reward, and pays nothing.
		if(isLevelFail)
			return;

		Totalkills.text = Noofenemieskilled.ToString();
		Totalheadshots.text = Noofheadshots.ToString();
		// The reward shown and the coins added come from the same array entry, for example
		// LevelRewardvalues[1] on level 2.
		Totalreward.text = LevelRewardvalues[LevelselectionPage.CurrentLevel - 1].ToString();
		StoreManager.ADDCOINS(LevelRewardvalues[LevelselectionPage.CurrentLevel - 1]);
		if(UpdateMyCoins.Obj) UpdateMyCoins.Obj.UpdateCoins();

		// The next level opens; the unlock count is never lowered.
		if(PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK) < LevelselectionPage.CurrentLevel + 1)
		{
			PlayerPrefs.SetInt(StoreManager.LEVELS_UNLOCK, LevelselectionPage.CurrentLevel + 1);
		}
	}

	/// <summary>
	/// Only logs the slider value.
	/// </summary>
	public void CheckSlidervalue()
	{
		Debug.Log("Sensitivityvalue"+_slidervalue.value);
	}

	public void CheckZoomSlidervalue()
	{
		// Zoom changes are ignored while the gun is reloading.
		if(genericShooter.isreloading)
			return;
		
		// Values up to 0.05 count as fully zoomed out, with a field of view of 60 and the
		// crosshair shown. Above that, the field of view is 60 - diffval × value: with diffval 40
		// and value 0.5, it is 40, and the crosshair is hidden.
		if(_Zoomslider.value <= 0.05f)
		{
			Enablezoom = false;
			Playothersoundsource(0);
			Crosshair.enabled = false;
			genericShooter.nextField = 60;
			Crosshair.enabled = true;
		}
		else
		{
			Enablezoom = true;
			Playothersoundsource(1);
			Crosshair.enabled = true;
			genericShooter.nextField = 60 - diffval*_Zoomslider.value;
			Crosshair.enabled = false;
		}
	}
}
