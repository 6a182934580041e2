/*
 * Fires the carried gun. Each Update shoots once when the gun isn't reloading, has ammo, is past
 * its fire interval and a shoot press is waiting. A shot messages the camera's scripts, throws a
 * casing and updates the bullet display. An empty clip then reloads after reloadtime from the
 * reserve, or reports being out of ammo. The static fields hold the last gun to wake and a reload
 * flag that all guns share.
 */
using UnityEngine;

public class genericShooter : MonoBehaviour {
	public static genericShooter myScript;
	public static bool isreloading;
	// The field of view that the zoom slider asks for, handed straight to the camera.
	public static float nextField {
		get { return CameraControllesAssaults._targetFieldOfView; }
		set { CameraControllesAssaults._targetFieldOfView = value; }
	}
	public Camera Cam;
	public Transform Muzzle;
	public int ammo = 5;
	public int reserve = 10;
	public int clipsize = 5;
	public float firerate = 0.5f;
	public float reloadtime = 2f;
	public float zoomrange = 40f;
	public GameObject Shell;
	int startreserve;
	float nextfire;

	void Awake () {
		myScript = this;
		isreloading = false;
		startreserve = reserve;
	}

	void OnEnable () {
		UIcontrol.diffval = zoomrange;
	}

	void Start () {
		UIcontrol.Obj.LoadBulletImages ();
	}

	void Update () {
		UIcontrol.Obj.Sniperscope.enabled = UIcontrol.Enablezoom;
		if (!isreloading && ammo > 0 && Time.time >= nextfire && Triggerpressed ()) {
			nextfire = Time.time + firerate;
			Shoot ();
		}
	}

	// One shot a press: the press is used up by the shot.
	protected virtual bool Triggerpressed () {
		bool pressed = UIcontrol.Enableshoot;
		UIcontrol.Enableshoot = false;
		return pressed;
	}

	void Shoot () {
		// The camera's scripts get fire, then a point 100 units straight ahead.
		Cam.SendMessage ("fire");
		Cam.SendMessage ("BulletFired", Cam.transform.position + Cam.transform.forward * 100);
		Instantiate (Shell, transform.position, transform.rotation);
		ammo--;
		UIcontrol.Obj.CheckBulletCount (reserve, ammo);
		if (ammo > 0) {
			return;
		}
		if (reserve > 0) {
			isreloading = true;
			Invoke ("Reload", reloadtime);
		} else {
			UIcontrol.Obj.StartCoroutine (UIcontrol.Obj.OutOfAmmo ());
		}
	}

	void Reload () {
		// Tops the clip up from the reserve: with clipsize 5, ammo 0 and reserve 3, three rounds
		// load, leaving ammo 3 and reserve 0.
		int rounds = Mathf.Min (clipsize - ammo, reserve);
		ammo += rounds;
		reserve -= rounds;
		isreloading = false;
		UIcontrol.Obj.LoadBulletImages ();
	}

	public void ResetGunAfterResume () {
		CancelInvoke ("Reload");
		isreloading = false;
		ammo = clipsize;
		reserve = startreserve;
		UIcontrol.Obj.LoadBulletImages ();
	}

	public void CreateBullet (Vector3 target) {
		GameObject bullet = Poolmanager.Obj.GetSniperbulletobj ();
		if (bullet != null) {
			bullet.transform.position = Muzzle.position;
			bullet.transform.rotation = Quaternion.LookRotation (target - Muzzle.position);
		}
	}
}
