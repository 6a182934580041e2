/*
 * Builds each scene's object tree in code when the engine asks for it. Build starts a fresh list
 * of roots and an inactive Prefabs holder, lays out the menu or a level, and only then switches
 * the roots on. Small helpers make children, prefabs and hit boxes, and Fill gives each script
 * reference left empty a new child named after the field. A level scene holds the player with its
 * camera, guns and final bullet, the UI that UIcontrol drives, the object pools and fifteen levels
 * whose goals follow a fixed cycle. Other scripts and Host later find objects by these names and
 * tags, so the strings tie this code to them.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's part: builds the game's scenes in code, as Unity would load them from scene files.
// Art and sound are blank placeholders.
public static class Scenes {
	/// <summary>
	/// Holds the name of the scene last built. Any name but "Menu" builds a level scene, and the
	/// name also names the level theme object.
	/// </summary>
	public static string Current;
	// Where the player stands: the camera's first view, 40 degrees down and 15 to the right, meets
	// the ground near the origin, where the animals are.
	public static Vector3 Spawn = Quaternion.Euler (40, 15, 0) * Vector3.forward * -31f;
	/// <summary>
	/// Holds the roots made for the scene being built. Build clears the list, so only that scene's
	/// roots get switched on.
	/// </summary>
	static List<GameObject> roots = new List<GameObject> ();
	/// <summary>
	/// This holder is never added to roots, so it stays inactive and the scripts under it never
	/// wake.
	/// </summary>
	static Transform prefabs;

	public static void Build (string name) {
		Current = name;
		roots.Clear ();
		// A new holder is made on every build. The previous one was a root object, so the engine
		// removed it with the old scene unless it was kept.
		prefabs = new GameObject ("Prefabs").transform;
		prefabs.gameObject.SetActive (false);
		if (name == "Menu") {
			Menu ();
		} else {
			Level ();
		}
		// Built inactive and wired first, so every Awake sees its fields.
		foreach (var root in roots) {
			root.SetActive (true);
		}
	}

	static GameObject Root (string name) {
		var go = new GameObject (name);
		// The root starts inactive and is listed, so Build can switch it on after the wiring is
		// done.
		go.SetActive (false);
		roots.Add (go);
		return go;
	}

	static GameObject Child (string name, Transform parent, bool active = true) {
		var go = new GameObject (name);
		// Parenting comes first, so the zeroed position and rotation are local to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		// This is only the child's own flag: under an inactive root, the child still doesn't wake
		// until Build activates that root.
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, Transform parent, bool active = true) where T : Component {
		return Child (name, parent, active).AddComponent<T> ();
	}

	// A prefab: Instantiate makes active copies of it, and its pooled copies hide after a moment.
	static GameObject Prefab (string name) {
		// The prefab's own flag stays true, and the engine's Clone sets each copy to that flag, so
		// copies come out active even though the holder is inactive.
		var go = Child (name, prefabs);
		go.AddComponent<Disableit> ();
		return go;
	}

	// Fills each empty public field of a script with a new object of the field's name that holds
	// what the field needs.
	static void Fill (Component script, Transform parent) {
		foreach (var field in script.GetType ().GetFields (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
			var type = field.FieldType;
			// A field that already holds an object, wired earlier, is left as it is.
			if (field.GetValue (script) is Object o && o) {
				continue;
			}
			if (type == typeof (GameObject)) {
				field.SetValue (script, Child (field.Name, parent));
			} else if (type == typeof (Transform)) {
				field.SetValue (script, Child (field.Name, parent).transform);
			} else if (type.IsSubclassOf (typeof (Component))) {
				field.SetValue (script, Child (field.Name, parent).AddComponent (type));
			} else if (type.IsSubclassOf (typeof (Object))) {
				// Other Unity objects, such as materials or clips, are made with their
				// parameterless constructor and get no child. Fields of any other type, numbers or
				// arrays among them, are not touched.
				field.SetValue (script, System.Activator.CreateInstance (type));
			}
		}
	}

	static Transform Canvas () {
		Root ("EventSystem").AddComponent<EventSystem> ();
		// CANVAS is the name Host.Show looks up.
		var canvas = Root ("CANVAS");
		canvas.AddComponent<Canvas> ();
		canvas.AddComponent<GraphicRaycaster> ();
		canvas.AddComponent<CanvasScaler> ();
		canvas.AddComponent<Canvashandler> ();
		Root ("AdManager").AddComponent<AdManager> ();
		return canvas.transform;
	}

	static Slider Sensitivity (Transform parent) {
		// The same builder serves the menu page and the pause panel, so sensitivity can be set
		// from either.
		var slider = Add<Slider> ("SensitivitySlider", parent);
		slider.gameObject.AddComponent<Image> ().rect = new Rect (340, 300, 600, 60);
		slider.gameObject.AddComponent<Checkslidervalue> ()._Slidervalue = slider;
		return slider;
	}

	static void Menu () {
		var canvas = Canvas ();
		var manager = canvas.gameObject.AddComponent<UIManager> ();
		canvas.gameObject.AddComponent<StoreManager> ();
		canvas.gameObject.AddComponent<UpgradePage> ();
		manager.Menupage = Child ("Menupage", canvas);
		Sensitivity (manager.Menupage.transform);
		var coins = Add<UpdateMyCoins> ("Coins", canvas);
		coins.Coinstext = coins.gameObject.AddComponent<Text> ();
		// The page starts hidden, and UIManager is given it below.
		var page = Add<LevelselectionPage> ("Levelselection", canvas, false);
		// Fifteen entries, Level1 to Level15, match the fifteen levels a level scene builds.
		page.AllLevels = Enumerable.Range (1, 15).Select (i => Child ("Level" + i, page.transform)).ToArray ();
		foreach (var level in page.AllLevels) {
			// Host.Show reports an entry as locked while its Lock child is active.
			Child ("Lock", level.transform);
			Child ("Unlock", level.transform);
		}
		page.HorizontalBar = Add<Scrollbar> ("HorizontalBar", page.transform);
		page.UnlockAllBtn = Child ("UnlockAllBtn", page.transform);
		manager.Levelselection = page;
		manager.Loadingpage = Add<LoadingPageNew> ("Loadingpage", canvas, false);
		var music = Root ("SoundController").AddComponent<SoundController> ();
		music.InGameSound = music.gameObject.AddComponent<AudioSource> ();
		music.InGameSound.clip = new AudioClip ();
		music.InGameSound.loop = true;
	}

	static void Level () {
		var light = Root ("Directional Light").AddComponent<Light> ();
		var canvas = Canvas ();
		var ground = Root ("Ground");
		ground.transform.position = new Vector3 (0, -0.5f, 0);
		// A 400 by 1 by 400 box centred at y -0.5 has its top at y 0, where the animals and
		// waypoints stand.
		ground.AddComponent<Collider> ().size = new Vector3 (400, 1, 400);
		var healthcam = Root ("HealthCam").AddComponent<Camera> ();
		healthcam.orthographic = true;

		// The player, its camera, guns and the final bullet.
		var player = Root ("Player");
		// Player marks the player object, and MainCamera below is the tag Camera.main looks for.
		player.tag = "Player";
		var pc = player.AddComponent<playercontroller> ();
		var cam = Add<Camera> ("Main Camera", player.transform);
		cam.tag = "MainCamera";
		var look = cam.gameObject.AddComponent<CameraControllesAssaults> ();
		look._minYAngle = -60;
		look._maxYAngle = 60;
		look._targetZoomVal = 30;
		// playercontroller fires its Jump trigger on this camera Animator.
		pc.Playercamanim = cam.gameObject.AddComponent<Animator> ();
		var fire = cam.gameObject.AddComponent<raycastfire> ();
		fire.impactnormal = Prefab ("Impact");
		fire.impactnormalparticle = Prefab ("Impactparticle");
		fire.BloodPart = Prefab ("Blood");
		fire.BloodPart2 = Prefab ("Blood2");
		var weapon = Child ("Weapon", cam.transform);
		weapon.transform.localPosition = new Vector3 (0.3f, -0.3f, 0.5f);
		weapon.AddComponent<weaponSway> ().myCamera = cam.transform;
		var sniper = Add<genericShooter> ("Sniper", weapon.transform);
		var assault = Add<GenericShooter_Assault> ("Assault", weapon.transform);
		// The assault rifle holds 30 rounds with 60 in reserve and fires every 0.1 s, ten shots a
		// second. The sniper keeps its defaults of 5, 10 and 0.5 s.
		assault.ammo = assault.clipsize = 30;
		assault.reserve = 60;
		assault.firerate = 0.1f;
		// A spent casing that a shot ejects and that drops onto the ground.
		var casing = Child ("Casing", prefabs);
		casing.AddComponent<Rigidbody> ();
		casing.AddComponent<Collider> ().size = new Vector3 (0.1f, 0.1f, 0.3f);
		var shell = casing.AddComponent<shell> ();
		shell.myAudioSource = casing.AddComponent<AudioSource> ();
		shell.shellsounds = new [] { new AudioClip (), new AudioClip () };
		foreach (var gun in new [] { sniper, assault }) {
			gun.Cam = cam;
			gun.Muzzle = Child ("Muzzle", gun.transform).transform;
			gun.Shell = casing;
		}
		// Order matters here: index 0 is the sniper and 1 is the assault rifle, and
		// playercontroller activates the one at UpgradePage.CurrentGun.
		pc.Allguns = new [] { sniper.gameObject, assault.gameObject };
		// The final bullet stays inactive until playercontroller.Enablefinalbulletnow turns it on.
		var final = Add<Finalbullet> ("Finalbullet", cam.transform, false);
		pc.Finalbulletobj = final.gameObject;
		// Kinematic and without gravity, so physics doesn't move the bullet on its own.
		final.Bulletobj = final.gameObject.AddComponent<Rigidbody> ();
		final.Bulletobj.useGravity = false;
		final.Bulletobj.isKinematic = true;
		final.Maincamera = cam;
		final.Weaponcamera = Add<Camera> ("Weapon Camera", cam.transform);
		final.Followcamera = Add<Camera> ("Followcamera", final.transform);
		final.Followcamera.transform.localPosition = new Vector3 (0.3f, 0.2f, -1.5f);
		final.FinalCamPosi = Child ("FinalCamPosi", final.transform).transform;
		final.FinalCamPosi.localPosition = new Vector3 (2, 1, -3);
		final.Allanimators = new [] { weapon.AddComponent<Animator> () };
		final.Allweapons = new [] { Child ("Sniper model", final.transform), Child ("Assault model", final.transform) };
		final.Clips = new [] { new AudioClip (), new AudioClip () };
		final.Source = final.gameObject.AddComponent<AudioSource> ();
		final.BloodPart = fire.BloodPart;
		// Fills only the Finalbullet references the lines above left empty.
		Fill (final, final.transform);

		// The UI that UIcontrol reads.
		var ui = canvas.gameObject.AddComponent<UIcontrol> ();
		ui.MainCam = cam;
		ui.HealthCam = healthcam;
		ui.DirectionLight = light;
		var controls = Child ("Allcontrols", canvas);
		ui.Allcontrols = controls;
		// Each control is a 120 by 120 image under Allcontrols, placed at x, y.
		System.Func<string, float, float, Image> button = (name, x, y) => {
			var image = Add<Image> (name, controls.transform);
			image.rect = new Rect (x, y, 120, 120);
			return image;
		};
		var tutorial = Add<Tutorial> ("Tutorial", canvas);
		tutorial.Joystickbtn = button ("Joystick", 40, 40);
		// The joystick area is widened to 300 by 300 from the corner, replacing the rect the
		// helper gave it.
		tutorial.Joystickbtn.rect = new Rect (0, 0, 300, 300);
		tutorial.Joystickbtn.gameObject.AddComponent<Virtualjoystick> ();
		tutorial.Shootbtn = button ("Shootbtn", 1120, 60);
		tutorial.Zoombtn = button ("Zoombtn", 1120, 220);
		tutorial.Crouchbtn = button ("Crouchbtn", 960, 60);
		tutorial.Jumpbtn = button ("Jumpbtn", 960, 220);
		tutorial.Pausebtn = button ("Pausebtn", 1140, 580);
		string [] steps = { "Drag the screen to look around", "Good. Tap here to go on", "Press the shoot button", "Press the zoom button",
			"Press zoom again to zoom out", "Press crouch", "Press crouch again to stand up", "Press jump", "Well done: every button is yours" };
		// Nine step texts, Tutorialtext0 to Tutorialtext8, all start hidden.
		tutorial.Alltutorialtexts = steps.Select ((s, i) => {
			var text = Add<Text> ("Tutorialtext" + i, tutorial.transform, false);
			text.text = s;
			return text.gameObject;
		}).ToArray ();
		ui.Tutorialobj = tutorial.gameObject;
		ui._Zoomslider = Add<Slider> ("ZoomSlider", controls.transform);
		ui._Zoomslider.gameObject.AddComponent<Image> ().rect = new Rect (1220, 200, 60, 360);
		var knob = Add<ZoomScript> ("Zoomknob", controls.transform);
		knob.Height_Min = 0.2f;
		knob.Height_Max = 0.8f;
		knob.SliderObj = Add<Image> ("Handle", knob.transform).gameObject;
		knob.SliderObj.GetComponent<Image> ().rect = new Rect (20, 360, 80, 80);
		// The handle starts at height 0.2, the same as Height_Min.
		knob.SliderObj.transform.position = new Vector3 (0, 0.2f, 10);
		ui.XrayButton = button ("XrayButton", 960, 380).gameObject;
		ui.OrganImg = Add<Image> ("OrganImg", ui.XrayButton.transform);
		ui.XrayModeFillImage = Add<Image> ("XrayModeFillImage", ui.XrayButton.transform);
		// One image per sniper round, which makes five with its default clipsize.
		ui.BulletImgaes = Enumerable.Range (0, sniper.clipsize).Select (i => Add<Image> ("Bullet" + i, controls.transform)).ToArray ();
		foreach (var name in new [] { "Levelcompleteset", "Levelfailset", "Pauseset", "Resumepageset", "Loadingset", "TargetPage", "Chopperalertmessageobj", "OutofAmmo" }) {
			// Each name must be a public field of UIcontrol. GetField gives null for any other
			// name, and SetValue on that null throws. All these panels start hidden.
			ui.GetType ().GetField (name).SetValue (ui, Child (name, canvas, false));
		}
		ui.Headshotobj = Add<Disableit> ("Headshotobj", canvas, false).gameObject;
		ui.Headshotobj.GetComponent<Disableit> ().Timedelay = 1;
		ui.Unlockallgunsbtn = Add<Buttonanim> ("Unlockallgunsbtn", ui.Levelcompleteset.transform).gameObject;
		ui.Unlockalllevelsbtn = Add<Buttonanim> ("Unlockalllevelsbtn", ui.Levelfailset.transform).gameObject;
		Add<Buttonanim> ("Watchvideobtn", ui.Resumepageset.transform);
		ui.Resumefillimg = Add<Image> ("Resumefillimg", ui.Resumepageset.transform);
		ui._slidervalue = Sensitivity (ui.Pauseset.transform);
		ui.TargetText = Add<Text> ("TargetText", ui.TargetPage.transform);
		ui.HeadTargetText = Add<Text> ("HeadTargetText", Child ("Headtargetpanel", canvas).transform);
		ui.TargetTextName = Add<Text> ("TargetTextName", ui.HeadTargetText.transform.parent);
		ui.Allsniperscopes = new [] { new Sprite (), new Sprite () };
		ui.Othersoundclips = Enumerable.Range (0, 7).Select (i => new AudioClip ()).ToArray ();
		// Integer division steps the timer every five levels: levels 1 to 5 get 90, 6 to 10 get
		// 100, and 11 to 15 get 110.
		ui.Timervalues = Enumerable.Range (0, 15).Select (i => 90 + 10 * (i / 5)).ToArray ();
		// Rewards run 100, 200 and so on up to 1500.
		ui.LevelRewardvalues = Enumerable.Range (1, 15).Select (i => 100 * i).ToArray ();
		ui.Levelobjectives = Enumerable.Range (1, 15).Select (i => "Mission " + i + ": the herd must be thinned").ToArray ();
		ui.AllLevelCausetexts = Enumerable.Range (1, 15).Select (i => "Cause: the animals are raiding the farms of region " + i).ToArray ();
		ui.RandomLoadingtexts = new [] { "Hold your breath before the shot", "A head shot kills at once", "X-ray shows the organs" };
		// Fill runs after the explicit wiring, so it only creates what was left empty.
		Fill (ui, canvas);
		// This second UpdateMyCoins gets its Coinstext from Fill, as a Text on a new child named
		// Coinstext.
		Fill (canvas.gameObject.AddComponent<UpdateMyCoins> (), canvas);

		// The pools, whose prefabs are kept inactive.
		var pool = Root ("Poolmanager").AddComponent<Poolmanager> ();
		// Each GameObject field of Poolmanager gets an inactive-held prefab named after the field.
		foreach (var field in pool.GetType ().GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			field.SetValue (pool, Prefab (field.Name));
		}
		// Both explosion prefabs are read back from the fields the loop just set.
		pool.Expolosion1.AddComponent<Checkexplosion> ();
		pool.Expolosion2.AddComponent<Checkexplosion> ();

		var levels = Root ("Levels").AddComponent<Levelshandler> ();
		// The theme object is named after the scene and starts hidden.
		levels.Theme = Child (Current, levels.transform, false);
		for (int i = 1; i <= 15; i++) {
			levels.Alllevels.Add (Level (i, levels.transform));
		}
	}

	// Levels cover each goal in turn (kills only, head, brain, lungs, heart), 1 to 3 kills, an
	// animal name on the even ones; level 2 adds an animal that is no target, level 3 spawns its
	// animals, level 4 adds a dinosaur, level 5 a dummy and a walker in attack mode.
	static GameObject Level (int number, Transform parent) {
		var level = Child ("Level" + number, parent, false);
		var goal = level.AddComponent<LevelTargetList> ();
		// Level 7 gives kills 1 + 6 / 5 = 2 and kind 6 % 5 = 1, so two head kills. Kills rise
		// every five levels, and kind cycles with each level.
		int kills = 1 + (number - 1) / 5, kind = (number - 1) % 5;
		goal.TargetKills = kills;
		goal.HeadTarget = kind == 1 ? kills : 0;
		goal.BrainTarget = kind == 2 ? kills : 0;
		goal.LungsTarget = kind == 3 ? kills : 0;
		goal.HeartTarget = kind == 4 ? kills : 0;
		// Even levels read AnimalNameS at the level number, up to 14, and add a leading space.
		goal.AnimalName = number % 2 == 0 ? " " + Levelshandler.AnimalNameS [number] : "";
		Add<Setplayerposition> ("Spawnpoint", level.transform).transform.position = Spawn;
		var waypoints = new List<GameObject> { Child ("Waypoint1", level.transform), Child ("Waypoint2", level.transform) };
		waypoints [0].transform.position = new Vector3 (20, 0, 20);
		waypoints [1].transform.position = new Vector3 (45, 0, 45);
		Transform home = level.transform;
		// Level 3 places no animals of its own. Its spawner gets kills + 1 = 2, at two points that
		// match the first two positions of the other levels.
		if (number == 3) {
			var spawner = Add<SpawnAnimals> ("Spawner", level.transform);
			spawner.AnimalCount = kills + 1;
			spawner.Delay = 3;
			spawner.Spawnpoints = new [] { new Vector3 (-3, 0, 0), new Vector3 (3, 0, 4) }.Select (p => {
				var point = Child ("Spawn", level.transform).transform;
				point.position = p;
				return point;
			}).ToArray ();
			// The template animal is built under the prefab holder, so it stays asleep.
			spawner.Animal = Animal ("Animal", prefabs, Vector3.zero, AnimController.Animstate.Idle, waypoints).gameObject;
			return level;
		}
		// There is one animal more than the kills needed, alternating Idle and Walk. With 2 kills:
		// Animal1 at (-3, 0, 0), Animal2 at (3, 0, 4) and Animal3 at (9, 0, 8).
		for (int i = 0; i <= kills; i++) {
			Animal ("Animal" + (i + 1), level.transform, new Vector3 (6 * i - 3, 0, 4 * i), i % 2 == 0 ? AnimController.Animstate.Idle : AnimController.Animstate.Walk, waypoints);
		}
		if (number == 2) {
			Animal ("Calf", level.transform, new Vector3 (-9, 0, 4), AnimController.Animstate.Idle, waypoints).isTarget = false;
		}
		if (number == 4) {
			var dino = Add<DinoBehavior> ("Dino", level.transform);
			dino.transform.position = new Vector3 (-10, 0, 6);
			dino.Anim = dino.gameObject.AddComponent<Animator> ();
			dino._Agent = dino.gameObject.AddComponent<NavMeshAgent> ();
			Box ("Head_colider", dino.transform, "Head", new Vector3 (0, 2.5f, -3), Vector3.one);
			Box ("Body_colider", dino.transform, "Body", new Vector3 (0, 1.5f, 0), new Vector3 (2, 2, 4));
		}
		if (number == 5) {
			// Animal2 always exists, because every level needs at least one kill and so gets at
			// least two animals.
			level.transform.FindChild ("Animal2").GetComponent<AnimController> ().isAttackMode = true;
			var dummy = Child ("Dummy", level.transform);
			dummy.transform.position = new Vector3 (-9, 0, 2);
			// Body is made first and Head second, the child order Host.Show relies on.
			Box ("Body", dummy.transform, "Hitbox", new Vector3 (0, 1, 0), new Vector3 (0.6f, 2, 0.4f));
			Box ("Head", dummy.transform, "Headshot", new Vector3 (0, 2.3f, 0), Vector3.one * 0.5f);
		}
		return level;
	}

	static GameObject Box (string name, Transform parent, string tag, Vector3 position, Vector3 size, bool active = true) {
		var box = Child (name, parent, active);
		box.tag = tag;
		box.transform.localPosition = position;
		box.AddComponent<Collider> ().size = size;
		return box;
	}

	// An animal faces the player: head box in front of the body box, the organs inside them.
	static AnimController Animal (string name, Transform parent, Vector3 position, AnimController.Animstate state, List<GameObject> waypoints) {
		var animal = Add<AnimController> (name, parent);
		animal.transform.position = position;
		animal.AnimCurrentState = state;
		animal.Walkspeed = 2;
		animal.RunSpeed = 8;
		// Every animal of a level shares this one waypoint list.
		animal.Waypoints = waypoints;
		animal.Anim = animal.gameObject.AddComponent<Animator> ();
		animal._Agent = animal.gameObject.AddComponent<NavMeshAgent> ();
		animal.gameObject.AddComponent<AudioSource> ().clip = new AudioClip ();
		animal.Health = Child ("Health", animal.transform);
		animal.Health.transform.localPosition = new Vector3 (0, 2.5f, 0);
		animal.HealthBar = animal.Health.AddComponent<SpriteRenderer> ();
		animal.Health_posi = Child ("Headpoint", animal.transform);
		animal.Health_posi.transform.localPosition = new Vector3 (0, 2.2f, -1.5f);
		// Host.Show finds Head_colider and Body_colider by name. The head sits at z -1.5, on the
		// side facing the spawn point at negative z.
		var head = Box ("Head_colider", animal.transform, "Head", new Vector3 (0, 1.2f, -1.5f), Vector3.one * 0.6f);
		var body = Box ("Body_colider", animal.transform, "Body", new Vector3 (0, 1, 0), new Vector3 (1, 1, 2));
		// The organ boxes start inactive, inside the head and body boxes.
		animal.Brain = Box ("brain", head.transform, "brain", Vector3.zero, Vector3.one * 0.3f, false);
		animal.Lungs = Box ("lungs", body.transform, "lungs", new Vector3 (0, 0.1f, -0.5f), Vector3.one * 0.4f, false);
		animal.Heart = Box ("heart", body.transform, "heart", new Vector3 (0, -0.1f, 0.3f), Vector3.one * 0.3f, false);
		animal.Body = Add<SkinnedMeshRenderer> ("Mesh", animal.transform);
		animal.Body.material = new Material ();
		animal.ScopeMaterial = new Material ();
		return animal;
	}
}
