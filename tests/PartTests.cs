/*
 * Exercises gameplay parts inside loaded levels through Play's scripted taps, waits, touches and
 * shots. The parts covered are X-ray mode, the tutorial, the crouch and jump camera triggers,
 * explosion damage, object pools, the spawner, dinosaur hits and several small timed behaviours.
 * Each test loads a level first and then reads state through static singletons such as Obj and
 * instance, or through the level's UIcontrol.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartTests {
	/// <summary>
	/// Forwards to Play.UI, so each test reads the UIcontrol of whichever level was loaded last.
	/// </summary>
	static UIcontrol UI { get { return Play.UI; } }

	[Fact]
	public void XrayShowsTheGoalOrganTurnsTheBoxesOffDrainsAndRecharges () {
		Play.Level (9);
		var body = Play.Part ("Animal1", "Body_colider");
		// One second after switching on, the lungs show but the heart stays hidden, the body
		// collider is off and the fill has dropped to about 0.96.
		Play.Do ("tap UIcontrol.SwitchOnXRayMode", "wait 1");
		Assert.True (body.FindChild ("lungs").gameObject.activeSelf);
		Assert.False (body.FindChild ("heart").gameObject.activeSelf);
		Assert.False (body.GetComponent<Collider> ().enabled);
		Assert.Equal (0.96f, UI.XrayModeFillImage.fillAmount, 2);
		// About 25 s in, the fill is empty, the organ hides again and the collider returns. A
		// further 26 s refills it completely.
		Play.Do ("wait 24.2");
		Assert.Equal (0, UI.XrayModeFillImage.fillAmount);
		Assert.False (body.FindChild ("lungs").gameObject.activeSelf);
		Assert.True (body.GetComponent<Collider> ().enabled);
		Play.Do ("wait 26");
		Assert.Equal (1, UI.XrayModeFillImage.fillAmount);
	}

	[Fact]
	public void TheTutorialStepsThroughEveryButtonAndUnlocksThem () {
		Play.Level (1);
		var tutorial = Tutorial.Obj;
		// The shoot button starts out ignoring raycasts, and the first drag advances the step
		// count to 1.
		Assert.False (tutorial.Shootbtn.raycastTarget);
		Play.Do ("touch 600 400 12 0 2");
		Assert.Equal (1, tutorial.count);
		// Enabling shoot, then shooting and stopping, takes the count to 3 and makes the zoom
		// button clickable.
		Play.Do ("tap Tutorial.Enableshootnow", "tap UIcontrol.Shootnow", "tap UIcontrol.Stopshootnow");
		Assert.Equal (3, tutorial.count);
		Assert.True (tutorial.Zoombtn.raycastTarget);
		Play.Do ("tap UIcontrol.CheckZoomstatus", "wait 2.1");
		Assert.True (tutorial.Alltutorialtexts [4].activeSelf);
		// Zooming out, jumping and crouching reaches step 7. A second crouch ends at 8, with every
		// button enabled and taking raycasts.
		Play.Do ("tap UIcontrol.CheckZoomstatus", "tap UIcontrol.CheckJumpfunc", "tap UIcontrol.CheckCrouchStatus");
		Assert.Equal (7, tutorial.count);
		Assert.True (tutorial.Alltutorialtexts [6].activeSelf);
		Play.Do ("tap UIcontrol.CheckCrouchStatus");
		Assert.Equal (8, tutorial.count);
		Assert.True (new [] { tutorial.Pausebtn, tutorial.Joystickbtn, tutorial.Shootbtn, tutorial.Zoombtn, tutorial.Crouchbtn, tutorial.Jumpbtn }.All (b => b.raycastTarget && b.enabled));
		Play.Level (2);
		// Level 2 has no tutorial. Unity's bool conversion treats a missing or destroyed object as
		// false, and the tutorial panel is hidden.
		Assert.False (Tutorial.Obj);
		Assert.False (UI.Tutorialobj.activeSelf);
	}

	[Fact]
	public void CrouchAndJumpSetTheCameraTriggersAndJumpingWhileCrouchedStands () {
		Play.Level (2);
		var anim = playercontroller.Obj.Playercamanim;
		Play.Do ("tap UIcontrol.CheckCrouchStatus");
		Assert.Equal ("Crouchmode", anim.trigger);
		// Jumping while crouched is expected only to stand up (Normalmode) and clear CheckCrouch.
		// The next jump sets Jump and leaves CheckJump false.
		Play.Do ("tap UIcontrol.CheckJumpfunc");
		Assert.Equal ("Normalmode", anim.trigger);
		Assert.False (UIcontrol.CheckCrouch);
		Play.Do ("tap UIcontrol.CheckJumpfunc");
		Assert.Equal ("Jump", anim.trigger);
		Assert.False (UIcontrol.CheckJump);
	}

	[Fact]
	public void AnExplosionNearbyHurtsAndShakesAndAtZeroHealthTheRevivePageOpens () {
		Play.Level (2);
		var player = playercontroller.Obj;
		// An explosion 20 units away must not shake the camera, while ones under 11 units do.
		// Three hits at 5 units leave 10 hitpoints and the health bar at 0.1.
		foreach (var distance in new [] { 20, 5, 5, 5 }) {
			Poolmanager.Obj.GetExplosion1obj ().transform.position = player.transform.position + Vector3.forward * distance;
			Play.Do ("wait 0.1");
			Assert.Equal (distance < 11 ? "Shake" : "", player.Playercamanim.trigger);
		}
		Assert.Equal (10, player.hitpoints);
		Assert.Equal (0.1f, UI.Healthvalue.fillAmount, 3);
		Assert.False (UI.Resumepageset.activeSelf);
		// The second explosion type, placed at the player's own position, is expected to kill the
		// player and open the revive page.
		Poolmanager.Obj.GetExplosion2obj ().transform.position = player.transform.position;
		Play.Do ("wait 0.1");
		Assert.True (player.IsDead);
		Assert.True (UI.Resumepageset.activeSelf);
	}

	[Fact]
	public void ThePoolsGrowToTheirCapThenReuseAndAFullPoolAnswersNull () {
		Play.Level (2);
		// Ten requests give ten distinct effects, and an eleventh gets null. After 0.2 s the first
		// effect has switched off and is handed out again, reactivated, while the pool stays at
		// 10.
		var effects = Enumerable.Range (0, 10).Select (i => Poolmanager.Obj.GetHiteffectobj ()).ToList ();
		Assert.Equal (10, effects.Distinct ().Count ());
		Assert.Null (Poolmanager.Obj.GetHiteffectobj ());
		Play.Do ("wait 0.2");
		Assert.False (effects [0].activeSelf);
		var reused = Poolmanager.Obj.GetHiteffectobj ();
		Assert.Same (effects [0], reused);
		Assert.True (reused.activeSelf);
		Assert.Equal (10, Poolmanager.Obj.Hiteffectpool.Count);
	}

	[Fact]
	public void TheSpawnerSpawnsUpToItsCountAndADinosaurDiesAfterEnoughHits () {
		Play.Level (3);
		Play.Do ("wait 0.1");
		// Level 3 spawns one animal at once and a second within 6 s, and TotalAnimalCount follows
		// the spawned number.
		Assert.Equal (1, SpawnAnimals.instance.Count);
		Play.Do ("wait 6");
		Assert.Equal (2, SpawnAnimals.instance.Count);
		Assert.Equal (2, UIcontrol.TotalAnimalCount);
		Play.Level (4);
		var dino = GameObject.Find ("Dino").GetComponent<DinoBehavior> ();
		// Three body shots leave the dinosaur with no animation trigger. The fourth sets Die and
		// disables its navigation agent.
		for (int i = 0; i < 3; i++) {
			Play.Shoot (dino.transform.FindChild ("Body_colider"));
		}
		Assert.Equal ("", dino.Anim.trigger);
		Play.Shoot (dino.transform.FindChild ("Body_colider"));
		Assert.Equal ("Die", dino.Anim.trigger);
		Assert.False (dino._Agent.enabled);
	}

	[Fact]
	public void SmallParts () {
		Play.Level (2);
		// A shot ejects a casing. Two seconds later its sound is playing and it rests between y
		// -0.5 and 0.1.
		Play.Shoot ();
		var casing = GameObject.Find ("Casing");
		Play.Do ("wait 2");
		Assert.True (casing.GetComponent<shell> ().myAudioSource.isPlaying);
		Assert.InRange (casing.transform.position.y, -0.5f, 0.1f);

		// The headshot marker is still showing at 0.9 s and gone by 1.1 s after activation.
		UI.Headshotobj.SetActive (true);
		Play.Do ("wait 0.9");
		Assert.True (UI.Headshotobj.activeSelf);
		Play.Do ("wait 0.2");
		Assert.False (UI.Headshotobj.activeSelf);

		// When level complete shows, the unlock-all-guns button starts at zero scale and reaches
		// full scale within 1.6 s.
		UI.Levelcompleteset.SetActive (true);
		var button = UI.Unlockallgunsbtn.transform;
		Assert.Equal (0, button.localScale.x);
		Play.Do ("wait 1.6");
		Assert.Equal (Vector3.one, button.localScale);

		var canvas = GameObject.Find ("CANVAS");
		// Deactivating CANVAS is expected to disable its Canvas and GraphicRaycaster, and its
		// CanvasScaler is enabled again after reactivation.
		canvas.SetActive (false);
		Assert.False (canvas.GetComponent<Canvas> ().enabled || canvas.GetComponent<UnityEngine.UI.GraphicRaycaster> ().enabled);
		canvas.SetActive (true);
		Assert.True (canvas.GetComponent<UnityEngine.UI.CanvasScaler> ().enabled);

		// By now, at least 2 s after it began, the casing sound has stopped.
		Assert.False (casing.GetComponent<shell> ().myAudioSource.isPlaying);

		var weapon = GameObject.Find ("Weapon").transform;
		float before = weapon.localRotation.y;
		// A drag must turn the weapon, lowering its local rotation's y component by more than
		// 0.002.
		Play.Do ("touch 600 400 20 0 15");
		Assert.True (weapon.localRotation.y < before - 0.002f);
	}
}
