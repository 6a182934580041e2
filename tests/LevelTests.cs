/*
 * Plays whole levels and checks what the player would see: objective texts, camera turning and
 * zoom, shooting and reloading, organ shots, animal movement, level completion and the revive
 * timer. Each test loads a level with Play.Level, then moves it on with Play.Do steps (waits,
 * touches and taps on named members) and with Play.Aim and Play.Shoot. Results are read from
 * static counters, from singletons reached through myScript, Obj or Play.UI, from UI texts looked
 * up by object name, and from PlayerPrefs. The loops expect the shot counters to be back at zero
 * after each Play.Level, while coins in PlayerPrefs carry over between levels within one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// These are getters rather than fields, so each use reads the current Play.UI and camera
	/// script, not values fixed when the class first loaded.
	/// </summary>
	static UIcontrol UI { get { return Play.UI; } }
	static CameraControllesAssaults Look { get { return CameraControllesAssaults.myScript; } }

	[Fact]
	public void ALevelStartsWithItsTextsCountersAndXrayButton () {
		Play.Level (12);
		Play.Do ("wait 1.1");
		// The timer is read after 1.1 s of play, so it already shows the level's time less that
		// wait.
		Assert.Equal ("1:48", Play.Text ("Timertext"));
		Assert.Equal ("Mission 12: the herd must be thinned", Play.Text ("LevelObjectivetext"));
		Assert.EndsWith ("region 12", Play.Text ("Levelcausetext"));
		Assert.Equal ("Hunt 3 HIPPO\nwith 3 head shot only", Play.Text ("TargetText"));
		// "TargetText" and "Targettext" differ only in case and name two different texts: the goal
		// sentence and its counter.
		Assert.Equal ("0 / 3", Play.Text ("Targettext"));
		Assert.Equal ("HEAD SHOT", Play.Text ("TargetTextName"));
		Assert.Equal ("0 / 3", Play.Text ("HeadTargetText"));
		Assert.False (UI.XrayButton.activeSelf);
		// Each tuple gives a level, the organ label it should show and its exact goal text, double
		// spaces included; all three are organ levels, so the X-ray button must be visible.
		foreach (var (level, organ, text) in new [] { (3, "BRAIN SHOT", "Hunt 1 animals with 1  Brain Shot"), (14, "LUNGS SHOT", "Hunt 3 HYENA\nwith 3 Lung shot only"), (5, "HEART SHOT", "Eliminate 1 animals with 1  Heart shot") }) {
			Play.Level (level);
			Play.Do ("wait 1.1");
			Assert.Equal (text, Play.Text ("TargetText"));
			Assert.Equal (organ, Play.Text ("TargetTextName"));
			Assert.True (UI.XrayButton.activeSelf);
			// The label's first word chooses the expected organ sprite, e.g. "LUNGS SHOT" must
			// show UI.Lungs.
			Assert.Equal (organ.StartsWith ("BRAIN") ? UI.Brain : organ.StartsWith ("LUNGS") ? UI.Lungs : UI.Heart, UI.OrganImg.sprite);
		}
		Play.Level (1);
		Play.Do ("wait 1.1");
		// Level 1 has no head-shot goal, so the panel holding the head-shot counter is hidden.
		Assert.False (UI.HeadTargetText.transform.parent.gameObject.activeSelf);
		Assert.Equal ("Hunt 1 animals \nwith in given time to complete mission", Play.Text ("TargetText"));
	}

	[Fact]
	public void ADragTurnsTheCameraButNotOverTheJoystickOrASliderNorWhilePaused () {
		Play.Level (2);
		Play.Do ("wait 2");
		var start = Look.transform.localEulerAngles;
		Play.Do ("touch 600 400 6 4 5", "wait 3");
		// The stub's Euler angles lie in 0 to 360, so these comparisons assume the drag doesn't
		// carry yaw or pitch across 0.
		Assert.True (Look.transform.localEulerAngles.y > start.y + 5);
		Assert.True (Look.transform.localEulerAngles.x < start.x - 3);
		var turned = Look.transform.localEulerAngles;
		// The same touch command from two other points, near the joystick and a slider according
		// to the test's name, must not turn the view.
		Play.Do ("touch 100 100 6 4 5", "touch 1240 300 6 4 5", "wait 2");
		// A precision of 0 compares the angles rounded to whole degrees.
		Assert.Equal (turned.y, Look.transform.localEulerAngles.y, 0);
		// After the pause tap, the same mid-screen drag must leave the yaw alone.
		Play.Do ("tap UIcontrol.Showpauseset", "touch 600 400 6 4 5");
		Assert.Equal (turned.y, Look.transform.localEulerAngles.y, 0);
	}

	[Fact]
	public void ZoomNarrowsAndRestoresTheViewAndSwapsCrosshairAndScope () {
		Play.Level (2);
		Play.Do ("tap UIcontrol.CheckZoomstatus", "tap CameraControllesAssaults.ZoomCamera", "wait 2");
		// 30 is the zoomed field of view and 60 the normal one, and crosshair and scope swap with
		// it.
		Assert.Equal (30, UI.MainCam.fieldOfView);
		Assert.False (UI.Crosshair.enabled);
		Assert.True (UI.Sniperscope.enabled);
		// A low slider value of 0.03 leaves zoom and 0.75 zooms back in, each only after
		// CheckZoomSlidervalue is tapped.
		Play.Do ("tap ZoomSlider.value 0.03", "tap UIcontrol.CheckZoomSlidervalue", "wait 2");
		Assert.Equal (60, UI.MainCam.fieldOfView);
		Assert.True (UI.Crosshair.enabled);
		Play.Do ("tap ZoomSlider.value 0.75", "tap UIcontrol.CheckZoomSlidervalue", "wait 2");
		Assert.Equal (30, UI.MainCam.fieldOfView);
		Assert.True (UI.Sniperscope.enabled);
		Play.Do ("tap UIcontrol.CheckZoomstatus", "tap CameraControllesAssaults.ZoomCamera", "wait 2");
		Assert.Equal (60, UI.MainCam.fieldOfView);
		Assert.True (UI.Crosshair.enabled);
		Assert.False (UI.Sniperscope.enabled);
		// With touch enabled, a stationary three-step touch at the right edge sets ZoomValue to 8
		// and turns Touch_Enable off again.
		Play.Do ("tap ZoomScript.Touch_Enable true", "touch 1240 360 0 0 3");
		Assert.Equal (8, ZoomScript.myScript.ZoomValue);
		Assert.False (ZoomScript.myScript.Touch_Enable);
	}

	[Fact]
	public void HeadAndBodyShotsCountAndTheGunReloadsUntilOutOfAmmo () {
		Play.Level (7);
		Play.Shoot (Play.Part ("Animal1", "Head_colider"));
		Assert.Equal (AnimController.Animstate.Die, GameObject.Find ("Animal1").GetComponent<AnimController> ().AnimCurrentState);
		// One head shot counts both as a head shot and as a kill; level 7 wants two head shots,
		// hence "1 / 2".
		Assert.Equal (1, UIcontrol.Noofheadshots);
		Assert.Equal (1, UIcontrol.Noofenemieskilled);
		Assert.Equal ("1 / 2", Play.Text ("HeadTargetText"));
		Play.Shoot (Play.Part ("Animal2", "Body_colider"));
		Assert.Equal (AnimController.Animstate.Run, GameObject.Find ("Animal2").GetComponent<AnimController> ().AnimCurrentState);
		// A body shot takes a quarter off the health bar's x scale and makes the animal run
		// instead of die.
		Assert.Equal (0.75f, GameObject.Find ("Animal2").GetComponent<AnimController> ().Health.transform.localScale.x);
		// The counts agree throughout: 13 rounds left after two shots, 10 after three more, split
		// by the reload into 5 in the gun and 5 in reserve, and ten more shots use up both.
		Assert.Equal ("13", Play.Text ("BulletCountTxt"));
		Assert.Equal (3, UI.BulletImgsList.Count);
		var gun = genericShooter.myScript;
		// Aiming 100 units straight up sends the following shots into empty sky, so they only
		// spend ammo.
		Play.Aim (Vector3.up * 100);
		for (int i = 0; i < 3; i++) {
			Play.Shoot ();
		}
		Assert.True (genericShooter.isreloading);
		Play.Do ("wait 2");
		// The 2 s wait lets the reload finish; the same wait before each shot in the loop below
		// leaves time for the later reload.
		Assert.Equal (5, gun.ammo);
		Assert.Equal (5, gun.reserve);
		Assert.Equal (5, UI.BulletImgsList.Count);
		for (int i = 0; i < 10; i++) {
			Play.Do ("wait 2");
			Play.Shoot ();
		}
		Assert.Equal (0, gun.ammo + gun.reserve);
		// An empty gun shows OutofAmmo first and then, after another 2 s, the resume page.
		Assert.True (UI.OutofAmmo.activeSelf);
		Play.Do ("wait 2");
		Assert.True (UI.Resumepageset.activeSelf);
		// A head shot on the dummy of level 5 counts.
		Play.Level (5);
		// Level 5's target is a dummy whose head part is named "Head", not "Head_colider".
		Play.Shoot (Play.Part ("Dummy", "Head"));
		Assert.Equal (1, UIcontrol.Noofheadshots);
		Assert.True (UI.Headshotobj.activeSelf);
	}

	[Fact]
	public void TheSniperFiresOnceAPressAndTheAssaultGunWhileHeld () {
		Play.Level (2);
		Play.Aim (Vector3.up * 100);
		Play.Do ("tap UIcontrol.Shootnow", "wait 1.2");
		Assert.Equal (4, genericShooter.myScript.ammo);
		Play.Level (2, 1);
		// Play.Level's second argument picks a gun, so the first gun in Allguns is switched off
		// here.
		Assert.False (playercontroller.Obj.Allguns [0].activeSelf);
		Play.Aim (Vector3.up * 100);
		Play.Do ("tap UIcontrol.Shootnow", "wait 0.45", "tap UIcontrol.Stopshootnow", "wait 1");
		// Holding fire for 0.45 s leaves 25 rounds, and the shooter in use must be the assault
		// subclass.
		Assert.Equal (25, genericShooter.myScript.ammo);
		Assert.IsType<GenericShooter_Assault> (genericShooter.myScript);
	}

	[Fact]
	public void OrganShotsCountForTheirOwnGoal () {
		// Levels 8, 9 and 10 each have an organ goal; the brain sits inside the head collider,
		// while lungs and heart sit inside the body collider.
		foreach (var (level, organ) in new [] { (8, "brain"), (9, "lungs"), (10, "heart") }) {
			Play.Level (level);
			Play.Do ("tap UIcontrol.SwitchOnXRayMode", "wait 0.1");
			// X-ray mode is switched on first, and the organ is found as a direct child of the
			// collider part.
			var part = Play.Part ("Animal1", organ == "brain" ? "Head_colider" : "Body_colider").FindChild (organ);
			Play.Shoot (part);
			Assert.Equal (1, organ == "brain" ? UIcontrol.NoBrainShot : organ == "lungs" ? UIcontrol.NoLungShot : UIcontrol.NoHeartShot);
			Assert.Equal (1, UIcontrol.NoBrainShot + UIcontrol.NoLungShot + UIcontrol.NoHeartShot);
			Assert.Equal ("1 / 2", Play.Text ("HeadTargetText"));
			// An organ shot raises only its own counter and doesn't count as a head shot.
			Assert.Equal (0, UIcontrol.Noofheadshots);
		}
		// An organ box on no animal counts nothing, and the shot still goes through.
		var loose = new GameObject ("organ");
		loose.transform.position = new Vector3 (0, 1, -10);
		loose.AddComponent<Collider> ();
		foreach (var organ in new [] { "brain", "lungs", "heart" }) {
			loose.name = organ;
			// The flag is cleared before each shot, so the assert below shows that this shot set
			// it again.
			raycastfire.IsShooting = false;
			Play.Shoot (loose.transform);
			Assert.True (raycastfire.IsShooting);
			// The total stays at the 1 left from level 10, so an organ outside any animal adds
			// nothing.
			Assert.Equal (1, UIcontrol.NoBrainShot + UIcontrol.NoLungShot + UIcontrol.NoHeartShot);
		}
	}

	[Fact]
	public void AnimalsWalkRunWhenShotAndTheLevelFailsWhenTheyAreGone () {
		Play.Level (1);
		var walker = GameObject.Find ("Animal2").transform;
		Vector3 start = walker.position, idle = GameObject.Find ("Animal1").transform.position;
		Play.Do ("wait 1");
		// In 1 s the walking animal moves more than 1.5 units, while the idle one doesn't move at
		// all.
		Assert.True (Vector3.Distance (start, walker.position) > 1.5f);
		Assert.Equal (idle, GameObject.Find ("Animal1").transform.position);
		var shot = GameObject.Find ("Animal1").GetComponent<AnimController> ();
		Play.Shoot (Play.Part ("Animal1", "Body_colider"));
		Assert.Equal (AnimController.Animstate.Run, walker.GetComponent<AnimController> ().AnimCurrentState);
		// One body shot makes every animal run, and the health bar stays green.
		Assert.Equal (Color.green, shot.HealthBar.color);
		Play.Shoot (Play.Part ("Animal1", "Body_colider"));
		// After a second body shot the bar is at half and turns red.
		Assert.Equal (0.5f, shot.Health.transform.localScale.x);
		Assert.Equal (Color.red, shot.HealthBar.color);
		Play.Do ("wait 12");
		// Find skips destroyed and inactive objects, so after 12 s Animal1 is gone either way, and
		// losing it fails the level.
		Assert.False (GameObject.Find ("Animal1"));
		Assert.True (UI.Levelfailset.activeSelf);
		Assert.Equal ("RETRY", Play.Text ("Nextbuttontext"));
		Assert.Equal ("0", Play.Text ("Totalreward"));
		Assert.Equal (0, PlayerPrefs.GetInt (StoreManager.COINS));
		Assert.Equal (0, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
		// In level 5 the walker is in attack mode: a shot brings it across the ground below the player.
		Play.Level (5);
		Play.Shoot (Play.Part ("Animal1", "Body_colider"));
		Play.Do ("wait 8");
		var player = playercontroller.Obj.transform.position;
		// An exact match works because the stub agent jumps onto its target once that target is
		// within one step.
		Assert.Equal (new Vector3 (player.x, 0, player.z), GameObject.Find ("Animal2").transform.position);
	}

	[Fact]
	public void TheKillThatMeetsTheGoalsStartsTheFinalBulletAndCompletesTheLevel () {
		Play.Level (1);
		var animal = GameObject.Find ("Animal1");
		Play.Shoot (Play.Part ("Animal1", "Head_colider"));
		// A head shot that meets level 1's single-kill goal starts the final-bullet sequence.
		Assert.True (UIcontrol.isFinalBullet && playercontroller.Finalbulletnow);
		Assert.True (playercontroller.Obj.Finalbulletobj.activeSelf);
		// A culling mask of 0 makes the main camera draw nothing while the final bullet plays.
		Assert.Equal (0, UI.MainCam.cullingMask);
		Play.Do ("wait 3");
		Assert.Equal ("Die", animal.GetComponent<Animator> ().trigger);
		Assert.False (UI.Levelcompleteset.activeSelf);
		Play.Do ("wait 3");
		Assert.True (UI.Levelcompleteset.activeSelf);
		Assert.False (UI.Allcontrols.activeSelf);
		// The animal is still there after the level is complete, so the kill plays Die without
		// destroying it.
		Assert.True (animal);
		Assert.Equal ("1", Play.Text ("Totalkills"));
		Assert.Equal ("1", Play.Text ("Totalheadshots"));
		Assert.Equal ("100", Play.Text ("Totalreward"));
		Assert.Equal ("100", Play.Text ("Coinstext"));
		Play.Do ("tap UIcontrol.Gotohomenow", "wait 0.1");
		Assert.Equal ("100", Play.Text ("Coins"));
		// Completing level 1 opens level 2 but not level 3.
		Assert.True (MenuTests.Open (2));
		Assert.False (MenuTests.Open (3));
		// A level completed after the unlock-all purchase keeps every level open.
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, 25);
		Play.Do ("tap LevelselectionPage.SelectLevel 1", "wait 0.1");
		Play.Shoot (Play.Part ("Animal1", "Head_colider"));
		Play.Do ("wait 6");
		Assert.Equal (200, PlayerPrefs.GetInt (StoreManager.COINS));
		// Coins grow from 100 to 200, and the unlock value stays at 25 rather than dropping to 2.
		Assert.Equal (25, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
	}

	[Fact]
	public void TheTimerOpensTheRevivePageWhichFailsOrRevives () {
		Play.Level (1);
		Play.Do ("wait 90.1");
		Assert.True (UI.Resumepageset.activeSelf);
		Play.Do ("wait 2.5");
		// A precision of 1 compares after rounding to one decimal place, so the fill is about half
		// after 2.5 s.
		Assert.Equal (0.5f, UI.Resumefillimg.fillAmount, 1);
		Play.Do ("wait 2.6");
		Assert.True (UI.Levelfailset.activeSelf);
		Assert.False (UI.Resumepageset.activeSelf);
		foreach (var watched in new [] { false, true }) {
			Play.Level (1);
			// Watched is set after Play.Level and before the watch button is tapped, and it
			// decides whether watching the video revives.
			AdManager.Watched = watched;
			Play.Do ("wait 90.1", "tap UIcontrol.Watchvideobuttonclicked", "wait 1.1");
			Assert.Equal (!watched, UI.Levelfailset.activeSelf);
			Assert.False (UI.Resumepageset.activeSelf);
			// Without a revive the timer stays at 0:00; with one it shows 0:58 after the 1.1 s
			// wait.
			Assert.Equal (watched ? "0:58" : "0:00", Play.Text ("Timertext"));
		}
		// The last pass had watched true, so these are the health values after a revive: 50
		// hitpoints and a half-full bar.
		Assert.Equal (50, playercontroller.Obj.hitpoints);
		Assert.Equal (0.5f, UI.Healthvalue.fillAmount);
	}
}
