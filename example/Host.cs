/*
 * Drives the game from the console. Start hands Scenes.Build to the engine, loads the menu scene
 * and runs it for two frames. After that, each typed line becomes one of four commands: a tap on a
 * script member, a finger drag, a wait of some seconds, or a printout of the scene. A failing
 * command only prints its message, and the loop reads the next line. Game time moves only while a
 * command runs Engine frames.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: starts the engine on the menu scene, runs its frames and takes the player's
// input as typed lines.
public static class Host {
	public static void Main () {
		Start ("Menu");
		// Reading stops at the end of input, when ReadLine gives null.
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Do (line);
			} catch (Exception e) {
				// Invoke and SetValue wrap a script's exception in a TargetInvocationException, so
				// the inner message is shown when there is one.
				Console.WriteLine ("? " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Start (string scene) {
		// The builder must be set before loading, because the engine calls SceneBuilder when it
		// builds the pending scene.
		Engine.SceneBuilder = Scenes.Build;
		SceneManager.LoadScene (scene);
		// Engine.Frame builds a pending scene only at the very end of a frame, so the second frame
		// is the first to run Start and Update on the new scene's scripts.
		Engine.Frame ();
		Engine.Frame ();
	}

	public static void Do (string line) {
		var w = line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Parses argument i with the invariant culture, so "0.5" reads the same in every locale. A
		// missing argument throws IndexOutOfRangeException, which Main prints.
		Func<int, float> number = i => float.Parse (w [i], CultureInfo.InvariantCulture);
		if (w.Length == 0) {
			return;
		} else if (w [0] == "tap") {
			Tap (w [1], w.Length > 2 ? w [2] : null);
			// One frame after the tap lets the scripts react before the next command.
			Engine.Frame ();
		} else if (w [0] == "touch") {
			// N arrives as a float and is cast, so 2.9 gives two moved frames.
			Drag (new Vector2 (number (1), number (2)), new Vector2 (number (3), number (4)), (int)number (5));
		} else if (w [0] == "wait") {
			// Run rounds seconds / 0.02 to whole frames, so "wait 1" runs 50 frames.
			Engine.Run (number (1));
		} else if (w [0] == "show") {
			Show ();
		} else {
			Console.WriteLine ("commands: tap Type.Member [value], touch X Y DX DY N, wait S, show");
		}
	}

	// What a button, slider or event trigger does: calls a public method of a script, or sets a
	// public field or property, on the active component of that type or object name first.
	static void Tap (string target, string value) {
		// The split is at the last dot: "genericShooter.ammo" gives who "genericShooter" and name
		// "ammo".
		int dot = target.LastIndexOf ('.');
		string who = target.Substring (0, dot), name = target.Substring (dot + 1);
		var flags = BindingFlags.Public | BindingFlags.Instance;
		// A component matches by its type name or by its object's name, on any object, inactive
		// ones included. Sorting puts components on active objects first, so an active match beats
		// an inactive one.
		var script = Engine.objects.ToArray ().SelectMany (g => g.GetComponents<Component> ())
			.Where (c => (c.GetType ().Name == who || c.name == who) && c.GetType ().GetMember (name, flags).Length > 0)
			.OrderBy (c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault ();
		if (script == null) {
			Console.WriteLine ("nothing to tap: " + target);
			return;
		}
		var member = script.GetType ().GetMember (name, flags) [0];
		// Every parameter gets the same value, converted to its type. "tap genericShooter.ammo 3"
		// sets ammo to 3. A method with no parameters gets an empty argument array, whatever the
		// value.
		Func<Type, object> arg = type => Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
		if (member is MethodInfo) {
			var method = (MethodInfo)member;
			method.Invoke (script, method.GetParameters ().Select (p => arg (p.ParameterType)).ToArray ());
		} else if (member is FieldInfo) {
			((FieldInfo)member).SetValue (script, arg (((FieldInfo)member).FieldType));
		} else {
			((PropertyInfo)member).SetValue (script, arg (((PropertyInfo)member).PropertyType));
		}
	}

	// One finger put down at a point that moves by delta each frame for some frames, then lifts.
	public static void Drag (Vector2 point, Vector2 delta, int frames) {
		// One touch array is queued per frame: Began, then frames Moved touches, then Ended.
		// "touch 100 100 10 0 3" moves the finger to x 110, 120 and 130 and lifts it at 130.
		Input.coming.Enqueue (new [] { new Touch { position = point, phase = TouchPhase.Began } });
		for (int i = 0; i < frames; i++) {
			point = point + delta;
			Input.coming.Enqueue (new [] { new Touch { position = point, deltaPosition = delta, phase = TouchPhase.Moved } });
		}
		Input.coming.Enqueue (new [] { new Touch { position = point, phase = TouchPhase.Ended } });
		// Frames run until every queued touch has been used.
		while (Input.coming.Count > 0) {
			Engine.Frame ();
		}
	}

	static string OnScreen (Vector3 point) {
		var v = Camera.main.WorldToViewportPoint (point);
		// Viewport z is the distance in front of the camera, so zero or less means behind it. The
		// x and y values are scaled to pixels.
		return v.z <= 0 ? "behind" : string.Format ("({0:F0}, {1:F0})", v.x * Screen.width, v.y * Screen.height);
	}

	static void Show () {
		Console.WriteLine ("Scene {0}{1}, time {2:F1} s{3}", Scenes.Current, Scenes.Current == "Menu" ? "" : ", level " + LevelselectionPage.CurrentLevel,
			Time.time, Time.timeScale == 0 ? ", paused" : "");
		var canvas = GameObject.Find ("CANVAS").transform;
		// Panels are the active direct children of CANVAS that carry no Graphic and no
		// AudioSource.
		var panels = Enumerable.Range (0, canvas.childCount).Select (i => canvas.GetChild (i).gameObject).Where (g => g.activeSelf && !g.GetComponent<Graphic> () && !g.GetComponent<AudioSource> ());
		Console.WriteLine ("Panels: " + string.Join (", ", panels.Select (g => g.name)));
		foreach (var text in canvas.GetComponentsInChildren<Text> ().Where (t => t.text != "")) {
			Console.WriteLine ("  {0}: {1}", text.name, text.text);
		}
		if (LevelselectionPage.Obj && LevelselectionPage.Obj.gameObject.activeInHierarchy) {
			// An entry counts as locked while its Lock child is active.
			Console.WriteLine ("Levels: " + string.Join (" ", LevelselectionPage.Obj.AllLevels.Select ((l, i) => (i + 1) + (l.transform.FindChild ("Lock").gameObject.activeSelf ? " locked" : " open")))
				+ ", scroll " + LevelselectionPage.Obj.HorizontalBar.value);
		}
		// The menu scene has no player, so nothing more is printed there.
		if (!playercontroller.Obj) {
			return;
		}
		var cam = Camera.main;
		Console.WriteLine ("Camera: field of view {0:F1}, turn {1}; player health {2}", cam.fieldOfView, cam.transform.localEulerAngles, playercontroller.Obj.hitpoints);
		// AnimController keeps its health in a non-public field, so it is read by reflection.
		var health = typeof (AnimController).GetField ("healthAmount", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (var animal in Engine.objects.Where (g => g.activeInHierarchy && (g.GetComponent<AnimController> () || g.GetComponent<DinoBehavior> ()))) {
			var a = animal.GetComponent<AnimController> ();
			// A dinosaur's state is shown as its Animator trigger, or Idle when the trigger is
			// empty.
			var trigger = animal.GetComponent<Animator> ().trigger;
			Console.WriteLine ("{0}: {1}, health {2}, head at {3}, body at {4}, {5:F0} m away", animal.name,
				a ? a.AnimCurrentState.ToString () : string.IsNullOrEmpty (trigger) ? "Idle" : trigger,
				a ? health.GetValue (a) : animal.GetComponent<DinoBehavior> ().Health,
				OnScreen (animal.transform.FindChild ("Head_colider").position), OnScreen (animal.transform.FindChild ("Body_colider").position),
				Vector3.Distance (cam.transform.position, animal.transform.position));
		}
		// A head shot renames the dummy's head box, so its boxes are taken in order: body, head.
		var dummy = GameObject.Find ("Dummy");
		if (dummy) {
			Console.WriteLine ("Dummy: head at {0}, body at {1}", OnScreen (dummy.transform.GetChild (1).position), OnScreen (dummy.transform.GetChild (0).position));
		}
	}
}
