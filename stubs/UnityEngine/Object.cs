// Stand-in for the Unity engine's scene objects and components: not Unity's code, a plain
// replacement with the members that the game's scripts call, run by Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objName;
		internal bool destroyed;
		public string name
		{
			get { return this is Component c ? c.gameObject.objName : objName; }
			set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
		}
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here, since any other T fails this cast with
			// InvalidCastException; Unity also accepts a component, cloning its whole object and
			// returning the copied component.
			var src = (GameObject)(Object)original;
			return (T)(Object)Engine.Clone(src, src.transform.position, src.transform.rotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
		}
		public static void Destroy(Object o) { if (o) Engine.doomed.Add(o); }
		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public int layer;
		public GameObject(string name = "GameObject") { objName = name; Attach(new Transform()); Engine.objects.Add(this); }
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.par == null || transform.par.gameObject.activeInHierarchy);
		public void SetActive(bool value) { if (active != value) { active = value; Engine.Refresh(this); } }
		public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default(T); }
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			if (activeInHierarchy) { list.AddRange(components.OfType<T>()); foreach (var t in transform.children) list.AddRange(t.gameObject.GetComponentsInChildren<T>()); }
			return list.ToArray();
		}
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { var c = (Component)Activator.CreateInstance(type); Attach(c); Engine.Refresh(this); return c; }
		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			// Like Unity's serializer, lists, arrays and strings of public fields start empty, not null.
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType == typeof(string) || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : f.FieldType == typeof(string) ? "" : Activator.CreateInstance(f.FieldType));
		}
		/// <summary>
		/// Only an exact match on an object's own name is found; Unity also reads a name containing
		/// slashes as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.objName == name);
		/// <summary>
		/// Tags are compared as plain strings, so an undefined tag gives null here, unlike Unity,
		/// which throws for a tag not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		public void SendMessage(string method, object value = null) { Engine.Message(this, method, value == null ? new object[0] : new[] { value }); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options)
		{
			// The options argument is ignored and no value is passed, so RequireReceiver and
			// DontRequireReceiver act the same here, unlike in Unity.
			for (var t = transform; t != null; t = t.par) t.gameObject.SendMessage(method);
		}
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool enableSent;
		public bool enabled { get { return on; } set { if (on != value) { on = value; Engine.Refresh(gameObject); } } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = method, due = Engine.clock + time, rate = -1 }); }
		public void InvokeRepeating(string method, float time, float rate) { Engine.invokes.Add(new Engine.Invocation { target = this, method = method, due = Engine.clock + time, rate = rate }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.target == this && i.method == method); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
	}

	public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; internal double due; internal int frame; }
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class Transform : Component
	{
		internal Transform par;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get { return par; }
			set
			{
				// Only the world position and rotation are restored; localScale stays unchanged,
				// whereas Unity also adjusts it to keep the world scale.
				Vector3 p = position; Quaternion r = rotation;
				par?.children.Remove(this);
				par = value;
				value?.children.Add(this);
				position = p; rotation = r;
				Engine.Refresh(gameObject);
			}
		}
		public Transform root => par == null ? this : par.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only direct children are matched, by exact name; Unity's Transform.Find also accepts a
		/// path with slashes.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
		public Vector3 position
		{
			get { return par == null ? localPosition : par.position + par.rotation * Vector3.Scale(par.lossyScale, localPosition); }
			set
			{
				if (par == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(par.rotation) * (value - par.position), s = par.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}
}
