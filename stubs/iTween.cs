// Replacement for iTween, the tweening library the game calls (no package registry serves it).
// Written from its callers: each tween is a component on its target, updated every frame.
// A tween reads its start value when its delay ends and then stops a running tween of the same kind
// on that object, so chained tweens play one after another. Keys are matched without regard to case.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInCubic, easeInSine, easeOutSine, easeOutExpo, easeOutElastic, easeInOutBack, easeInOutBounce }
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	string kind, method;
	float delay, duration, elapsed;
	string ease;
	LoopType loop;
	bool local, realTime, running, stopped, backwards;
	Vector3 from, to;
	Vector3[] path;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd trailing argument is silently dropped here, unlike iTween's Hash, which logs an
		// error and returns null when the argument count is odd.
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[(string)pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", "to");
	public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, "move", "from");
	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, "move", "by");
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "rotate", "to");
	public static void RotateAdd(GameObject target, Hashtable args) => Launch(target, args, "rotate", "by");
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, "rotate", "by");
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", "to");
	public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, "scale", "from");
	public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, args, "scale", "times");
	public static void FadeTo(GameObject target, Hashtable args) => Launch(target, args, "fade", "to");
	public static void FadeFrom(GameObject target, Hashtable args) => Launch(target, args, "fade", "from");
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value", "to");
	public static void AudioTo(GameObject target, Hashtable args) => Launch(target, args, "audio", "to");

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) t.Halt();
	}

	public static int Count(GameObject target) => target.GetComponents<iTween>().Count(t => !t.stopped);

	static void Launch(GameObject target, Hashtable args, string kind, string method)
	{
		var t = target.AddComponent<iTween>();
		t.args = args; t.kind = kind; t.method = method;
		t.delay = Number(args, "delay", 0);
		t.duration = Number(args, "time", 1);
		t.ease = args["easetype"]?.ToString().ToLowerInvariant() ?? "easeoutexpo";
		t.loop = args["looptype"] is LoopType l ? l : LoopType.none;
		t.local = args["islocal"] is bool b && b;
		t.realTime = args["ignoretimescale"] is bool r && r;
	}

	static float Number(Hashtable args, string key, float fallback) => args[key] == null ? fallback : Convert.ToSingle(args[key]);

	void Halt() { if (stopped) return; stopped = true; Destroy(this); }

	void Update()
	{
		if (stopped) return;
		elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay) return;
			Begin();
		}
		float p = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
		Apply(backwards ? 1 - p : p);
		if (p < 1) return;
		if (loop == LoopType.loop) { elapsed = delay; return; }
		if (loop == LoopType.pingPong) { elapsed = delay; backwards = !backwards; return; }
		Halt();
		var target = args["oncompletetarget"] as GameObject ?? gameObject;
		// The message is always sent without an argument; an oncompleteparams value is never read,
		// whereas iTween passes it along with the oncomplete message.
		if (args["oncomplete"] is string done && target) target.SendMessage(done);
	}

	void Begin()
	{
		running = true;
		if (kind != "value")
			foreach (var other in GetComponents<iTween>())
				if (other != this && other.running && !other.stopped && other.kind == kind) other.Halt();
		switch (kind)
		{
			case "move":
				from = local ? transform.localPosition : transform.position;
				if (args["path"] is Vector3[] points) { path = new[] { from }.Concat(points).ToArray(); to = points.Last(); break; }
				to = args["position"] is Vector3 pos ? pos : Axes(method == "by" ? Vector3.zero : from);
				if (method == "by") to = from + to;
				break;
			case "rotate":
				from = local ? transform.localEulerAngles : transform.eulerAngles;
				to = method == "by" ? from + Axes(Vector3.zero) : Axes(from);
				if (method == "to") to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
				break;
			case "scale":
				from = transform.localScale;
				to = method == "times" ? Vector3.Scale(from, Axes(Vector3.one)) : args["scale"] is Vector3 s ? s : Axes(from);
				break;
			case "fade":
				var r = GetComponentsInChildren<Renderer>().FirstOrDefault();
				fromValue = r ? r.material.color.a : 1;
				toValue = Number(args, "alpha", Number(args, "a", 0));
				break;
			case "value":
				fromValue = Number(args, "from", 0); toValue = Number(args, "to", 0);
				break;
			// Only volume is tweened in this stub; a pitch key is ignored, unlike iTween's
			// AudioTo, which tweens pitch as well.
			case "audio":
				var a = GetComponent<AudioSource>();
				fromValue = a ? a.volume : 1; toValue = Number(args, "volume", fromValue);
				break;
		}
		if (method == "from") { var v = from; from = to; to = v; var f = fromValue; fromValue = toValue; toValue = f; }
	}

	Vector3 Axes(Vector3 baseline) => new Vector3(Number(args, "x", baseline.x), Number(args, "y", baseline.y), Number(args, "z", baseline.z));

	void Apply(float p)
	{
		float e = Ease(p);
		switch (kind)
		{
			case "move":
				Vector3 at = path != null ? Along(path, e) : from + (to - from) * e;
				if (local) transform.localPosition = at; else transform.position = at;
				break;
			case "rotate":
				Vector3 angles = from + (to - from) * e;
				if (local) transform.localEulerAngles = angles; else transform.eulerAngles = angles;
				break;
			case "scale": transform.localScale = from + (to - from) * e; break;
			case "fade":
				foreach (var r in GetComponentsInChildren<Renderer>()) { var c = r.material.color; c.a = fromValue + (toValue - fromValue) * e; r.material.color = c; }
				break;
			case "value":
				var target = args["onupdatetarget"] as GameObject ?? gameObject;
				if (args["onupdate"] is string update && target) target.SendMessage(update, fromValue + (toValue - fromValue) * e);
				break;
			case "audio":
				var a = GetComponent<AudioSource>();
				if (a) a.volume = fromValue + (toValue - fromValue) * e;
				break;
		}
	}

	/// <summary>
	/// The path is followed along straight segments between the points, at even speed by distance,
	/// whereas iTween moves along a smooth curve through them.
	/// </summary>
	static Vector3 Along(Vector3[] points, float p)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float left = Mathf.Clamp01(p) * total;
		for (int i = 1; i < points.Length; i++)
		{
			float d = Vector3.Distance(points[i - 1], points[i]);
			if (left <= d && d > 0) return points[i - 1] + (points[i] - points[i - 1]) * (left / d);
			left -= d;
		}
		return points[points.Length - 1];
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case "linear": return t;
			case "easeinquad": return t * t;
			case "easeoutquad": return 1 - (1 - t) * (1 - t);
			case "easeincubic": return t * t * t;
			case "easeinsine": return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case "easeoutsine": return Mathf.Sin(t * Mathf.PI / 2);
			case "easeoutelastic": return t <= 0 ? 0 : t >= 1 ? 1 : (float)Math.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
			case "easeinoutback":
				const float c = 1.70158f * 1.525f;
				return t < 0.5f ? (2 * t) * (2 * t) * ((c + 1) * 2 * t - c) / 2 : ((2 * t - 2) * (2 * t - 2) * ((c + 1) * (2 * t - 2) + c) + 2) / 2;
			case "easeinoutbounce": return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d) return n * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d; return n * t * t + 0.984375f;
	}
}
