// Stand-in for the Unity player's frame loop, which the host program drives: not part of Unity's
// API. A frame is 0.02 s; FixedUpdate runs once a frame on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		// The host builds the named scene when SceneManager loads it.
		public static Action<string> SceneBuilder;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static double clock, fixedTime;
		internal static int frame;
		internal static string pendingScene;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }

		public static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame(); }

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += Time.deltaTime;
			Input.Next();
			// Start is only called here, so a Start written as an IEnumerator never runs its body,
			// while Unity runs such a Start as a coroutine.
			foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
			while (fixedTime + FrameTime <= clock + 1e-6)
			{
				fixedTime += FrameTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Physics.Step();
				Time.deltaTime = FrameTime * Time.timeScale;
			}
			Send("Update");
			for (Invocation i; (i = invokes.Where(v => v.due <= clock + 1e-6).OrderBy(v => v.due).FirstOrDefault()) != null; )
			{
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				if (!i.target) { invokes.Remove(i); continue; }
				var m = Method(i.target.GetType(), i.method);
				if (m != null) Invoke(i.target, m, null);
			}
			foreach (var c in coroutines.ToArray()) if (c.frame < frame && c.due <= clock + 1e-6) Step(c);
			Send("LateUpdate");
			foreach (var o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				foreach (var g in objects.ToArray()) if (g.transform.par == null && !g.kept) Kill(g);
				SceneBuilder?.Invoke(scene);
			}
		}

		// Clears every object, kept ones too, with the invokes, touches, clock and time scale.
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (g.transform.par == null) Kill(g);
			doomed.Clear(); invokes.Clear(); coroutines.Clear(); Input.coming.Clear();
			pendingScene = null;
			clock = fixedTime = 0;
			Time.timeScale = 1;
		}

		static IEnumerable<Behaviour> Live()
		{
			return objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).OfType<Behaviour>().Where(b => b.enabled);
		}

		static void Send(string message)
		{
			foreach (var b in Live())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (var t = type; t != null && m == null; t = t.BaseType) m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static void Call(Component c, string name)
		{
			var m = Method(c.GetType(), name);
			if (m != null) Invoke(c, m, null);
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		static void Invoke(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		// Calls the named method on every script of the object; a method whose parameters don't fit is skipped.
		internal static void Message(GameObject go, string name, object[] args)
		{
			// A message that no script takes is dropped silently here, while Unity's SendMessage
			// by default logs an error when it finds no receiver.
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray().OfType<MonoBehaviour>())
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), args));
					if (m == null) continue;
					Invoke(c, m, args.Concat(m.GetParameters().Skip(args.Length).Select(p => p.DefaultValue)).ToArray());
					break;
				}
		}

		static bool Fits(ParameterInfo[] ps, object[] args)
		{
			return ps.Length >= args.Length && ps.Skip(args.Length).All(p => p.IsOptional)
				&& args.Select((a, i) => a == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(a)).All(x => x);
		}

		// Awake on first activation, then OnEnable or OnDisable as the state in the hierarchy changes.
		internal static void Refresh(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (go.activeInHierarchy && !c.awoken && !c.destroyed) { c.awoken = true; Call(c, "Awake"); }
				var b = c as Behaviour;
				if (b == null) continue;
				bool on = b.awoken && b.enabled && go.activeInHierarchy && !b.destroyed;
				if (on != b.enableSent) { b.enableSent = on; Call(b, on ? "OnEnable" : "OnDisable"); }
			}
			foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Step(Coroutine c)
		{
			c.frame = frame;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) { coroutines.Remove(c); return; }
			var wait = c.routine.Current as WaitForSeconds;
			c.due = clock + (wait == null ? 0 : wait.seconds);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			var c = o as Component;
			if (c != null)
			{
				c.destroyed = true;
				Refresh(c.gameObject);
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			go.destroyed = true;
			Refresh(go);
			Bury(go);
			go.transform.par?.children.Remove(go.transform);
		}

		static void Bury(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (var t in go.transform.children) Bury(t.gameObject);
		}

		// Copies the object with its children and components; references that lead inside the
		// original point at the copy's own parts. The copy has no parent.
		internal static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var go = Copy(src, map);
			go.active = false;
			foreach (var c in map.Values.OfType<Component>())
				foreach (var f in c.GetType().GetFields())
				{
					object v = f.GetValue(c);
					Object n;
					if (v is Object && map.TryGetValue((Object)v, out n)) f.SetValue(c, n);
					else if (v is IList && (f.FieldType.IsArray || f.FieldType.IsGenericType))
					{
						var list = f.FieldType.IsArray ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(f.FieldType, v);
						for (int i = 0; i < list.Count; i++) if (list[i] is Object && map.TryGetValue((Object)list[i], out n)) list[i] = n;
						f.SetValue(c, list);
					}
				}
			go.transform.localPosition = position;
			go.transform.localRotation = rotation;
			go.SetActive(src.active);
			return go;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.objName) { tag = src.tag, layer = src.layer, active = src.active };
			Transform s = src.transform, t = go.transform;
			map[src] = go; map[s] = t;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (var c in src.components.Skip(1))
			{
				var k = c.Copy();
				k.go = go; k.awoken = k.started = false;
				if (k is Behaviour) ((Behaviour)k).enableSent = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var child in s.children)
			{
				var ct = Copy(child.gameObject, map).transform;
				ct.par = t;
				t.children.Add(ct);
			}
			return go;
		}
	}
}
