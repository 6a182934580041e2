/*
 * Runs one animal's life cycle: animation states, NavMesh movement, a floating health bar, and
 * death bookkeeping against the level's targets. State is shared with other animals through static
 * fields on UIcontrol. Its isBulletHit flag makes every animal start running once any animal is
 * hit, and TotalAnimalCount and the kill, headshot and organ counters drive the win and fail
 * checks. Start registers the animal and counts it. Update patrols or chases and moves the health
 * bar. CheckHealth applies damage and picks the next state, which AnimState plays and, on Die,
 * checks against the level targets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class AnimController : MonoBehaviour {
	public Animator Anim;
	/// <summary>
	/// Each member's ToString() is used directly as the Animator trigger name, so a renamed member
	/// needs a matching trigger in the controller.
	/// </summary>
	public enum Animstate {Idle, Walk, Run,Hurt, Attack,Die }
	public Animstate AnimCurrentState;
	public float Walkspeed, RunSpeed;
	public GameObject Health;
	public Transform Target;
	public int AttackDistance = 50;
	public bool isAttackMode;
	public NavMeshAgent _Agent;
	public List<GameObject> Waypoints;

	int WaypointIndex;
	private Camera _Perspectivecam;
	private Camera _Orthographiccam;
	public GameObject Health_posi;
	/// <summary>
	/// Health is a 100-point pool; CheckHealth divides what remains by 100 to get the bar's width
	/// fraction.
	/// </summary>
	float healthAmount = 100;
	public SpriteRenderer HealthBar;
	bool isDie;
	bool isHurt;
	/// <summary>
	/// Per-animal latch so the shared bullet-hit alert switches this animal to Run only once, not
	/// every frame.
	/// </summary>
	bool isbulletHit;

	/// <summary>
	/// Only animals with this set add to the kill and headshot counters.
	/// </summary>
	public bool isTarget = true;
	[Header("Body Parts")]
	public GameObject Brain;
	public GameObject Lungs;public GameObject Heart;
	public Material NormalMateriral, ScopeMaterial;
	public SkinnedMeshRenderer Body;

	void Start()
	{
		isHurt = false;
		if(Body!=null)
		{
			// Captures the body's starting material before the call below, which restores
			// NormalMateriral onto the body, so the original look is kept.
			NormalMateriral = Body.material;
		}
		ShowAndHideBoadyParts(false, false, false);

		if (UIcontrol.Obj)
		{
			_Perspectivecam = UIcontrol.Obj.MainCam;
			_Orthographiccam = UIcontrol.Obj.HealthCam ;
			UIcontrol.Obj.AllAnimalList.Add (this.gameObject);
		}
		// The bar is detached so Update can place it in world space each frame; DestroyMe must
		// destroy it separately.
		Health.transform.parent = null;
		HealthBar.color = Color.green;
		Health.SetActive (false);
		if (Target == null) 
		{
			if(GameObject.FindWithTag("Player")) { Target=GameObject.FindWithTag("Player").transform;}
		} 
		// Matched by the decrement in DestroyMe; the level-fail check treats zero as no animals
		// left.
		UIcontrol.TotalAnimalCount++;
		// An animal that starts after a shot has already been fired begins in Run instead of its
		// inspector state.
		if (UIcontrol.isBulletHit)
		{
			if (!isbulletHit) 
			{
				isbulletHit = true;
				AnimCurrentState = Animstate.Run;
			}
		}
		AnimState ();
		this.transform.parent = null;
	}
	/// <summary>
	/// Any true flag swaps in the scope material and disables child colliders whose name contains
	/// "colider", but only when Body is set; all false restores the normal material and re-enables
	/// those colliders whether or not Body is set. Each organ object is then shown exactly when its
	/// own flag is true.
	/// </summary>
	public  void ShowAndHideBoadyParts(bool isBrain=false	, bool isLungs=false, bool isHeart=false)
	{
		if (isBrain || isLungs || isHeart) 
		{
			if(Body!=null)
			{
				Body.material = ScopeMaterial;
				//	Traversal
				var cols = 	this.gameObject.GetComponentsInChildren<Transform>();
				foreach(Transform col in cols)
				{
					if ((col.name).Contains ("colider")) 
					{
						col.GetComponent<Collider> ().enabled = false;
					}
				}
			}
		}
		else
		{
			if(Body!=null)
			{
				Body.material = NormalMateriral;
			}
			var cols = 	this.gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform col in cols)
			{
				if ((col.name).Contains ("colider")) 
				{
					col.GetComponent<Collider> ().enabled = true;
				}
			}
		}
		if (Brain != null) 
		{
			Brain.SetActive (isBrain);
		}
		if (Lungs != null) 
		{
			Lungs.SetActive (isLungs);
		}
		if (Heart != null) 
		{
			Heart.SetActive (isHeart);
		}
	}



	/// <summary>
	/// Fires the trigger named after the current state; Walk and Run also set the agent speed,
	/// while Idle, Attack and Hurt keep the previous speed. Die stops the agent and runs its
	/// bookkeeping only once, guarded by isDie.
	/// </summary>
	public void  AnimState()
	{
			switch (AnimCurrentState) 
			{
				case Animstate.Idle:
							Anim.SetTrigger (AnimCurrentState.ToString());
							break;
				case Animstate.Walk:
							Anim.SetTrigger (AnimCurrentState.ToString());
							_Agent.speed = Walkspeed;
							break;
				case Animstate.Run:
							Anim.SetTrigger (AnimCurrentState.ToString());
							_Agent.speed = RunSpeed;
							break;
				case Animstate.Attack:
							Anim.SetTrigger (AnimCurrentState.ToString());
							break;
				case Animstate.Hurt:
							Anim.SetTrigger (AnimCurrentState.ToString());
							break;
				case Animstate.Die:
						_Agent.speed = 0;
						if (!isDie) {
							isDie = true;
							if (isTarget)
							{
								UIcontrol.Noofenemieskilled++;
							}
							if (UIcontrol.Obj) 
							{
								UIcontrol.Obj.Settarget();
							}
							Debug.Log (UIcontrol.Noofenemieskilled+"="+UIcontrol.Leveltarget);
							Debug.Log (UIcontrol.HeadTarget+"="+UIcontrol.Noofheadshots);
							// The final-bullet sequence starts only when all five counters reach
							// their targets. For example, with TargetKills 3 and HeadTarget 1, the
							// third kill starts it only if at least one headshot was scored. In
							// that case the animal is frozen rather than destroyed, and it returns
							// before DeathAnim.
							if (UIcontrol.Noofenemieskilled >= LevelTargetList.Obj.TargetKills) 
							{
								if (UIcontrol.Noofheadshots >= LevelTargetList.Obj.HeadTarget) 
								{
									if (UIcontrol.NoBrainShot >= LevelTargetList.Obj.BrainTarget) 
									{
										if (UIcontrol.NoHeartShot >= LevelTargetList.Obj.HeartTarget) 
										{
											if (UIcontrol.NoLungShot >= LevelTargetList.Obj.LungsTarget) 
											{
												UIcontrol.isFinalBullet = true;
												playercontroller.Obj.Enablefinalbulletnow ();
												UIcontrol.Obj.DisableAnimals (false);
												Anim.enabled = false;
												_Agent.enabled =false;
												return;
											}
										}
									}
								}
							}
							DeathAnim ();
							// The delay gives the death animation time to play before the object
							// and its bar are removed.
							Invoke("DestroyMe",4);
						}
						break;
			}
	}
	/// <summary>
	/// Re-enables and rebinds the animator so the Die trigger plays from a reset pose even after
	/// the final-bullet path switched the animator off.
	/// </summary>
	public void DeathAnim()
	{
		Anim.enabled = true;
		Anim.Rebind ();
		AnimCurrentState = Animstate.Die;
		Anim.SetTrigger (AnimCurrentState.ToString());
		_Agent.enabled = false;
	}
	/// <summary>
	/// When the last animal is gone and the kill target is still unmet, level fail is scheduled 2
	/// seconds later. This is skipped while the spawner still has animals to spawn (Count below
	/// AnimalCount); with no spawner, the fail is scheduled straight away.
	/// </summary>
	void DestroyMe()
	{
		Destroy (this.gameObject);
		Destroy (Health);
		UIcontrol.TotalAnimalCount--;
		if (LevelTargetList.Obj) 
		{
			if (UIcontrol.TotalAnimalCount <= 0) 
			{
				if (UIcontrol.Noofenemieskilled < LevelTargetList.Obj.TargetKills)
				{
					if (SpawnAnimals.instance)
					{
						Debug.Log (SpawnAnimals.instance.Count+"<><>Count<:::>AnimalCount<>"+SpawnAnimals.instance.AnimalCount);
					}
					if (SpawnAnimals.instance == null || SpawnAnimals.instance.Count >= SpawnAnimals.instance.AnimalCount) 
					{
						UIcontrol.Obj.Invoke("ShowLevelFail",2f); 
					}
				}
			}
		}
	}
	/// <summary>
	/// A finished Hurt turns into Run; any other state simply re-fires its own trigger.
	/// </summary>
	void AfterAnimComplete()
	{
		if (AnimCurrentState == Animstate.Hurt)
		{
			AnimCurrentState = Animstate.Run;
		}
		Debug.Log("Anim Completed...");
		AnimState ();
	}
	/// <summary>
	/// val is remaining health as a fraction, used as the bar's x scale: 0.7 gives a bar 0.7 wide.
	/// At 0.5 or below it turns red, and only Start sets it green.
	/// </summary>
	void DmageHealth(float val)
	{
		Health.SetActive (true);
		Health.transform.localScale = new Vector3 (val , 0.25f, 1);
		if (val <= 0.5f) 
		{ 
			HealthBar.color = Color.red;
		} 
	}
	/// <summary>
	/// Outside attack mode, or in any state other than Run or Attack, this falls back to waypoint
	/// patrol.
	/// </summary>
	void GetTarget()
	{
		if (Target != null && isAttackMode)
		{
			if (AnimCurrentState == Animstate.Run)
			{
				transform.LookAt(Target);
				_Agent.enabled = true;	
				_Agent.Resume ();
				_Agent.SetDestination (Target.position);
			} 
			else if (AnimCurrentState== Animstate.Attack)
			{
				transform.LookAt(Target);
				_Agent.enabled = false;	
			}
			else
			{
				CheckWayPoint();
			}
		}
		else
		{
			CheckWayPoint();
		}
	}
	/// <summary>
	/// Within 5 units of the current waypoint the index advances. For example, with 3 waypoints,
	/// leaving index 2 makes it 3, which wraps to 0 and calls DestroyMe. The agent is then pointed
	/// at the current waypoint.
	/// </summary>
	void CheckWayPoint()
	{
		// With an empty list the animal gets no movement from here.
		if(Waypoints.Count > 0)
		{
			if (Vector3.Distance(transform.position, Waypoints[WaypointIndex].transform.position) < 5)
			{
				WaypointIndex++;
				if (WaypointIndex >= Waypoints.Count)
				{
					WaypointIndex = 0;
					DestroyMe ();
				}
			} 
			_Agent.enabled = true;
			_Agent.Resume ();
			_Agent.SetDestination (Waypoints [WaypointIndex].transform.position);
			if (UIcontrol.isBulletHit) 
			{
				if (!isbulletHit) 
				{
					isbulletHit = true;
					AnimCurrentState = Animstate.Run;
					AnimState();
					Anim.Rebind();
					Anim.SetTrigger (AnimCurrentState.ToString());
				}
			}
		}
	}
	/// <summary>
	/// Returns 0 when there is no target.
	/// </summary>
	float CheckDistance()
	{
		float dist = 0;
		if (Target != null)
		{
			dist = Vector3.Distance (transform.position, Target.position);
		}
		return dist;
	}
		#region DmgaeRelated
	/// <summary>
	/// _health is damage in points. Starting at 100, a hit of 30 leaves 70: a 0.7-wide green bar,
	/// and Hurt if the animal was idle and not yet hurt, otherwise Run. Another 30 leaves 40: a
	/// 0.4-wide red bar and Run. A third hit takes health to -20, so the animal dies.
	/// </summary>
	public void CheckHealth(float _health, bool isheadshot =false)
	{
		// Hits after death are ignored, so counters and the death path are not run twice.
		if (isDie) { return; }
		if (!UIcontrol.isBulletHit) 
		{
			// Setting the shared flag makes every animal's Update run waypoint movement and switch
			// to Run.
			UIcontrol.isBulletHit = true;
		}
		if (GetComponent<AudioSource>()) 
		{
			GetComponent<AudioSource> ().Play ();
		}
		healthAmount -= _health;
		float _percent = healthAmount/ 100;
		if (_percent > 0) 
		{
			DmageHealth (_percent);
			// isHurt is never cleared, so only the first hit on an idle animal plays Hurt; later
			// hits go straight to Run.
			if (AnimCurrentState == Animstate.Idle && !isHurt) {
				isHurt = true;
				Anim.Rebind();
				AnimCurrentState = Animstate.Hurt;
				AnimState ();
			}
			else 
			{
				AnimCurrentState = Animstate.Run;
				AnimState();
			}
		}
		else 
		{
			// A headshot is counted only on the killing blow.
			if (isheadshot) 
			{
				if (UIcontrol.Obj) 
				{
					UIcontrol.Obj.Headshotobj.SetActive (true);
				}
				if (isTarget)
				{
					UIcontrol.Noofheadshots++;
				}
			}
			_Agent.enabled = false;
			DmageHealth (0);
			AnimCurrentState = Animstate.Die;
			AnimState ();
		}
	}
	#endregion DmgaeRelated
	public void EnableAndDisableAll(bool istrue =false)
	{
		_Agent.enabled = istrue;
		Anim.enabled = istrue;

	}
		void Update()
		{
		// Everything stops once the final bullet is active or this animal is dead.
		if (UIcontrol.isFinalBullet || isDie) { return; }
			if (AnimCurrentState == Animstate.Walk || AnimCurrentState == Animstate.Run ||UIcontrol.isBulletHit) 
			{
				CheckWayPoint();
			}
			if (isAttackMode) {	GetTarget();}
			
			// The bar anchor is projected through the perspective camera into normalized device
			// coordinates, then unprojected through the orthographic health camera. This keeps the
			// bar over the same screen spot.
			if (Health_posi != null) {		pos = Health_posi.transform.position;} else {		pos = this.transform.position; }
			newpos = WorldToNormalizedViewportPoint (_Perspectivecam, pos);
			setpos = NormalizedViewportToWorldPoint (_Orthographiccam, newpos);
			if (Health) {Health.transform.position = setpos; }
		}



	/// <summary>
	/// Converts viewport depth (distance from the camera) into normalized depth from -1 to 1:
	/// linear for orthographic, the projection formula for perspective. Tracing the perspective
	/// case, depth at the near plane gives (n+f-2f)/(f-n) = -1 and at the far plane gives +1.
	/// </summary>
	public Vector3 WorldToNormalizedViewportPoint(Camera camera, Vector3 point)
		{
			point = camera.WorldToViewportPoint(point);

			if (camera.orthographic)
			{
				point.z = 2f * (point.z - camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane) - 1f;
			}
			else
			{
				point.z = (camera.farClipPlane + camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane)
					+ (1f / point.z) * (-2f * camera.farClipPlane * camera.nearClipPlane / (camera.farClipPlane - camera.nearClipPlane));
			}

			return point;
		}

	/// <summary>
	/// Scratch vectors reused by Update each frame.
	/// </summary>
	private Vector3 newpos;
	private Vector3 setpos;
	private Vector3 pos;
		/// <summary>
		/// Inverse of WorldToNormalizedViewportPoint. For perspective, normalized depth -1 gives
		/// -2fn/(f-n) divided by -2f/(f-n), which is n, the near plane; the result is then handed
		/// to ViewportToWorldPoint.
		/// </summary>
		public Vector3 NormalizedViewportToWorldPoint(Camera camera, Vector3 point)
		{
			if (camera.orthographic)
			{
				point.z = (point.z + 1f) * (camera.farClipPlane - camera.nearClipPlane) * 0.5f + camera.nearClipPlane;
			}
			else
			{
				point.z = -2f * camera.farClipPlane * camera.nearClipPlane / (camera.farClipPlane - camera.nearClipPlane) /
					(point.z - (camera.farClipPlane + camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane));
			}

			return camera.ViewportToWorldPoint(point);
		}

}
