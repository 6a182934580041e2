/*
 * Plays the final-bullet shot. On enable it blanks the main and weapon cameras, shows the current
 * gun, and after 0.15 seconds starts pushing the bullet forward. While it flies, the follow camera
 * widens and tracks it. The first hit, from the short forward raycast or a trigger on a tagged
 * body part, kills the animal through DeathAnim and spawns blood. It then freezes the bullet,
 * moves the camera to a fixed spot aimed at the hit object and schedules level complete 3 seconds
 * later. Lookcharacternow makes sure only that first hit is handled.
 */
using UnityEngine;

public class Finalbullet : MonoBehaviour {

	public Rigidbody Bulletobj;
	public Camera Maincamera;
	public Camera Weaponcamera;
	public Camera Followcamera;
	public Transform Followobj,Bullettransform;
	public Animator[] Allanimators;
	public Animation[] Allanimationsref;
	public Vector3 pos,rot;
	public bool Lookcharacternow;
	public bool Movenow;
	public static Vector3 Finalcharacterpos;
	public static Vector3 Finalcampos, Finalcamrot;
	private float distance;
	public AudioClip[] Clips;
	public AudioSource Source;
	private float speed=0.5f;
		

		public Vector3[] Allgunspos,Allgunsrot;
		public GameObject[] Allweapons;
		public Transform FinalCamPosi;
		public GameObject BloodPart;
		private LayerMask _Layermaskval;
		private RaycastHit hit;
		private GameObject Characterobj;
	// Use this for initialization
	void OnEnable () {
		// A culling mask of 0 makes these cameras render nothing, leaving the follow camera's
		// view.
		Maincamera.cullingMask = 0;
		Weaponcamera.cullingMask = 0;
			for (int i = 0; i < Allweapons.Length ; i++) 
			{
					Allweapons [i].SetActive (false);
			}
			Allweapons [UpgradePage.CurrentGun].SetActive (true);
			Allanimators [0].transform.localScale = Vector3.zero;
			Followcamera.fieldOfView = 15;
			Bulletobj.isKinematic = false;
			Invoke("Enablemovenow",0.15f); 
			// This distance caps the bullet's speed in FixedUpdate.
			distance = Vector3.Distance(playercontroller.Obj.transform.position,Finalcharacterpos);		

			if (Source) 
			{
				Source.clip = Clips[0];
				Source.loop = false;
				Source.Play ();
			}	
			// The mask keeps every layer except 18 in the raycast.
			_Layermaskval = 1 << 18;
			_Layermaskval = ~_Layermaskval;

	}
	void Enablemovenow()
	{
		Movenow = true;
	}
	void Enabletimescalenow()
	{
		Time.timeScale = 1;
	}



	void FixedUpdate()
	{
		if (!Movenow)
		{
			return;
		}
			// Speed grows by 0.5 per physics step and is capped at half the distance. At 100
			// units, the cap of 50 is reached after 99 steps.
			Bulletobj.velocity = transform.forward * speed;
			speed += 0.5f;
			speed= Mathf.Clamp (speed, 0.5f, distance/2);

			// The view widens from 15 to 80 degrees at 0.5 per step, 130 steps in all.
			Followcamera.fieldOfView+=0.5f;
			Followcamera.fieldOfView = Mathf.Clamp (Followcamera.fieldOfView ,15, 80);
			Bullettransform.Rotate (0, 0, 50);

			// Looks 0.5 units ahead along the flight; after the first hit Lookcharacternow makes
			// later rays do nothing.
			if(Physics.Raycast (transform.position ,transform.forward,out hit ,0.5f ,_Layermaskval ))
			{
				if (Lookcharacternow)
				{
					return;
				}
				if(hit.transform.tag=="Body"|| hit.transform.tag=="Head"|| hit.transform.tag=="brain"|| hit.transform.tag=="heart"|| hit.transform.tag=="lungs")
				{
					if(hit.transform.root.GetComponent<DinoBehavior>()) 
					{
						hit.transform.root.GetComponent<DinoBehavior>().DeathAnim();
					}
					if(hit.transform.root.GetComponent<AnimController>()) 
					{
						hit.transform.root.GetComponent<AnimController>().DeathAnim();
					}
					Instantiate (BloodPart, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
				}
				// Any hit, tagged or not, ends the flight and starts the close-up.
				Followcamera.transform.position = FinalCamPosi.position;
				Bulletobj.isKinematic = true;
				Lookcharacternow = true;
				Characterobj = hit.transform.gameObject;
				Bullettransform.gameObject.SetActive (false);
				if (Poolmanager.Obj) 
				{
					GameObject Scopebullethiteffect = Poolmanager.Obj.GetHiteffectobj();
					if (Scopebullethiteffect != null) 
					{
						Scopebullethiteffect.transform.position = hit.point ;
					}
					if (Source)
					{
						Source.clip = Clips[1];
						Source.loop = false;
						Source.Play ();
					}
				}
				if (UIcontrol.Obj) 
				{
					UIcontrol.Obj.Invoke ("ShowLevelComplete", 3.0f);
				}
			}
	}
	/// <summary>
	/// Runs after movement so the camera aims at where the bullet or target ended up this frame.
	/// </summary>
	void LateUpdate()
	{
		if (!Lookcharacternow) 
		{
			Followcamera.transform.LookAt (Bulletobj.transform);
		} 
		else 
		{
			Followcamera.transform.LookAt (Characterobj.transform);
		}
	}

	public void Enablefinalbullet()
	{
	}

	void OnTriggerEnter(Collider col)
	{
			// Unlike the raycast, a trigger only counts when it is on a tagged body part.
			if(col.transform.tag=="Body"|| col.transform.tag=="Head"|| col.transform.tag=="brain"|| col.transform.tag=="heart"|| col.transform.tag=="lungs")
			{
					if (Lookcharacternow)
					{
							return;
					}
					if(col.transform.root.GetComponent<DinoBehavior>()) 
					{
						col.transform.root.GetComponent<DinoBehavior>().DeathAnim();
					}
					if(col.transform.root.GetComponent<AnimController>()) 
					{
						col.transform.root.GetComponent<AnimController>().DeathAnim();
					}
					// Blood faces back along the bullet's path, at the part it went into.
					Instantiate (BloodPart, col.transform.position, Quaternion.FromToRotation (Vector3.up, -transform.forward));
					Bulletobj.isKinematic = true;
					Lookcharacternow = true;
					Characterobj = col.transform.gameObject;
					Bullettransform.gameObject.SetActive (false);
					Followcamera.transform.position = FinalCamPosi.position;
				if (Poolmanager.Obj) 
				{
					GameObject Scopebullethiteffect = Poolmanager.Obj.GetHiteffectobj();
					if (Scopebullethiteffect != null) 
					{
						Scopebullethiteffect.transform.position = col.transform.position ;
					}
					if (Source)
					{
						Source.clip = Clips[1];
						Source.loop = false;
						Source.Play ();
					}
				}
				if (UIcontrol.Obj) 
				{
					UIcontrol.Obj.Invoke ("ShowLevelComplete", 3.0f);
				}
			}
	}

}
