// Stand-in for the iTween library: a small replacement with the calls that Buttonanim makes.
// ScaleFrom puts the object at the given x and y scale at once and eases it back to its own scale.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, delay, elapsed;
	bool easeOutBack;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Get(Hashtable args, string key, float fallback) => args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.to = target.transform.localScale;
		tween.from = new Vector3(Get(args, "x", tween.to.x), Get(args, "y", tween.to.y), Get(args, "z", tween.to.z));
		tween.time = Get(args, "time", 1);
		tween.delay = Get(args, "delay", 0);
		tween.easeOutBack = "easeoutback".Equals(args["easetype"]);
		target.transform.localScale = tween.from;
	}

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp((elapsed - delay) / time, 0, 1), e = t;
		if (easeOutBack) { const float c = 1.70158f; e = 1 + (c + 1) * (t - 1) * (t - 1) * (t - 1) + c * (t - 1) * (t - 1); }
		transform.localScale = from + (to - from) * e;
		if (t >= 1) Destroy(this);
	}
}
