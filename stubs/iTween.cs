// Stand-in for the iTween animation library: MoveTo and RotateTo add a small tween behaviour that
// takes the object to the absolute x/y/z given, over "time" after "delay", looping none, loop or
// pingPong, easing linear or easeInQuad. Keys may come in any case; values as enums or strings.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad }
	public enum LoopType { none, loop, pingPong }

	bool rotate;
	Vector3 from, to;
	float duration, legStart;
	EaseType ease;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Begin(target, args, false); }

	public static void RotateTo(GameObject target, Hashtable args) { Begin(target, args, true); }

	static void Begin(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.from = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.to = new Vector3(Number(args, "x", tween.from.x), Number(args, "y", tween.from.y), Number(args, "z", tween.from.z));
		tween.duration = Number(args, "time", 1f);
		tween.legStart = Time.time + Number(args, "delay", 0f);
		tween.ease = (EaseType)Enum.Parse(typeof(EaseType), (args["easetype"] ?? "linear").ToString(), true);
		tween.loop = (LoopType)Enum.Parse(typeof(LoopType), (args["looptype"] ?? "none").ToString(), true);
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		float legEnd = legStart + duration;
		if (Time.time < legStart)
			return;
		float t = Time.time >= legEnd ? 1f : (Time.time - legStart) / duration;
		if (ease == EaseType.easeInQuad)
			t *= t;
		Vector3 value = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		if (rotate)
			transform.eulerAngles = value;
		else
			transform.position = value;
		if (Time.time < legEnd)
			return;
		if (loop == LoopType.none)
			Destroy(this);
		else if (loop == LoopType.pingPong)
		{
			Vector3 turn = from;
			from = to;
			to = turn;
		}
		legStart = legEnd;
	}
}
