using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts each test from a fresh scene built by the example, and plays it as a player would.
static class Play {
	public static UIcontrol UI { get { return UIcontrol.Obj; } }

	public static void Scene (string scene, int level = 1, int gun = 0) {
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		AdManager.Paid = AdManager.Watched = false;
		UIManager.isFromIngame = false;
		LevelselectionPage.CurrentLevel = level;
		UpgradePage.CurrentGun = gun;
		Host.Start (scene);
	}

	public static void Level (int level, int gun = 0) {
		Scene (new [] { "Theme_Desert", "Theme_Snow", "Theme_Forest" } [(level - 1) % 3], level, gun);
	}

	public static void Do (params string [] lines) {
		foreach (var line in lines) {
			Host.Do (line);
		}
	}

	public static Transform Part (string animal, string part) {
		return GameObject.Find (animal).transform.FindChild (part);
	}

	// Turns the camera straight at a point, as a drag that has settled would.
	public static void Aim (Vector3 point) {
		var look = CameraControllesAssaults.myScript;
		var d = (point - look.transform.position).normalized;
		look.rotationX = look.FinalRotWithLerp.x = Mathf.Atan2 (d.x, d.z) * Mathf.Rad2Deg;
		look.rotationY = look.FinalRotWithLerp.y = Mathf.Asin (d.y) * Mathf.Rad2Deg;
		Engine.Frame ();
	}

	public static void Shoot () {
		Do ("tap UIcontrol.Shootnow", "tap UIcontrol.Stopshootnow", "wait 0.5");
	}

	public static void Shoot (Transform target) {
		Aim (target.position);
		Shoot ();
	}

	public static string Text (string name) {
		return GameObject.Find ("CANVAS").GetComponentsInChildren<UnityEngine.UI.Text> ().First (t => t.name == name).text;
	}
}
