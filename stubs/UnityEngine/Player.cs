// Stand-in for the Unity engine's time, input, screen, camera, sound, animation, saved settings
// and log. Lights, materials, renderers, sprites, textures, GUITexture and Gizmos hold their data only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, fixedDeltaTime = Engine.FrameTime, timeScale = 1;
		public static float time => (float)Engine.clock;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public int fingerId; public Vector2 position, deltaPosition; public TouchPhase phase; }

	public static class Input
	{
		// The host queues the touches of the coming frames, one array a frame.
		public static Queue<Touch[]> coming = new Queue<Touch[]>();
		public static Touch[] touches = new Touch[0];
		public static bool multiTouchEnabled;
		// As on a phone, the mouse follows the first touch.
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonUp(int button) => button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended;
		internal static void Next()
		{
			touches = coming.Count > 0 ? coming.Dequeue() : new Touch[0];
			if (touches.Length > 0) mousePosition = touches[0].position;
		}
	}

	public static class Screen { public static int width = 1280, height = 720; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public int cullingMask = -1;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		float Half(float depth) => orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = Half(l.z);
			return new Vector3(0.5f + l.x / (2 * h * aspect), 0.5f + l.y / (2 * h), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = Half(v.z);
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
	}

	public class Animator : Behaviour
	{
		public string trigger;
		public void SetTrigger(string name) { trigger = name; }
		public void Rebind() { trigger = ""; }
	}
	public class Animation : Behaviour { }

	public class AudioClip : Object { public float length = 1; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		double playedAt = double.NaN;
		public bool isPlaying => clip != null && (loop ? !double.IsNaN(playedAt) : Engine.clock - playedAt < clip.length);
		public void Play() { playedAt = Engine.clock; }
		public void Stop() { playedAt = double.NaN; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		/// <summary>
		/// Values live only in this process's memory and only as ints; Unity keeps them between
		/// runs of the game.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class Light : Behaviour { public Color color = Color.white; }
	public class Canvas : Behaviour { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }
	public class SkinnedMeshRenderer : Component { public Material material; }
	public class SpriteRenderer : Component { public Color color = Color.white; }
	/// <summary>
	/// Always gives an empty rectangle at the origin, so Contains on it is never true, unlike
	/// Unity, which returns the texture's rectangle on screen.
	/// </summary>
	public class GUITexture : Behaviour { public Texture texture; public Rect GetScreenRect() => new Rect(); }
	public static class RenderSettings { public static Color ambientSkyColor; public static Material skybox; }
	public static class Gizmos { public static Color color; public static void DrawSphere(Vector3 center, float radius) { } }
}

namespace UnityEngine.SceneManagement
{
	// The scene's objects go at the end of the frame, but for those kept by DontDestroyOnLoad, and
	// the host builds the named scene.
	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// Returns nothing and loads just as LoadScene does; Unity's version returns an
		/// AsyncOperation for tracking the load.
		/// </summary>
		public static void LoadSceneAsync(string name) { LoadScene(name); }
	}
}

namespace UnityEngine.AI
{
	// Moves its transform across the ground straight toward its destination's x and z at speed
	// while enabled, keeping its own height.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Resume() { }
		void Update()
		{
			if (destination == null) return;
			Vector3 to = new Vector3(destination.Value.x, transform.position.y, destination.Value.z), d = to - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = d.magnitude <= step ? to : transform.position + d.normalized * step;
		}
	}
}
