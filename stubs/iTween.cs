// Stand-in for the iTween tweening library, which no registry serves: a small working replacement
// written from its callers. MoveTo and RotateBy add a tween to the object that moves or turns it
// frame by frame on the eased curve, ends exactly on the target, and then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutBack, easeInOutCirc, easeOutCirc }

	bool turn;
	Vector3 from, to;
	Quaternion startRotation;
	EaseType easeType;
	float time, elapsed;

	// Pairs of name and value.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// "x", "y", "z": the world position to reach; a missing one stays as it is.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		begin(target, args, false, p, new Vector3(get(args, "x", p.x), get(args, "y", p.y), get(args, "z", p.z)));
	}

	// "x", "y", "z": whole turns about the object's own axes, so 0.25 is 90 degrees.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		begin(target, args, true, Vector3.zero, new Vector3(get(args, "x", 0), get(args, "y", 0), get(args, "z", 0)) * 360);
	}

	static float get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static void begin(GameObject target, Hashtable args, bool turn, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.turn = turn;
		tween.from = from;
		tween.to = to;
		tween.startRotation = target.transform.rotation;
		tween.easeType = (EaseType)args["easeType"];
		tween.time = get(args, "time", 1);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed >= time ? 1 : ease(elapsed / time);
		Vector3 now = from + (to - from) * t;
		if (turn) transform.rotation = startRotation * Quaternion.Euler(now);
		else transform.position = now;
		if (elapsed >= time) Destroy(this);
	}

	// The usual easing curves, from 0 at t = 0 to 1 at t = 1.
	float ease(float t)
	{
		const double back = 1.70158 * 1.525;
		switch (easeType)
		{
			case EaseType.easeInOutBack:
				return (float)(t < 0.5
					? Math.Pow(2 * t, 2) * ((back + 1) * 2 * t - back) / 2
					: (Math.Pow(2 * t - 2, 2) * ((back + 1) * (2 * t - 2) + back) + 2) / 2);
			case EaseType.easeInOutCirc:
				return (float)(t < 0.5
					? (1 - Math.Sqrt(1 - Math.Pow(2 * t, 2))) / 2
					: (Math.Sqrt(1 - Math.Pow(2 - 2 * t, 2)) + 1) / 2);
			default:
				return (float)Math.Sqrt(1 - Math.Pow(t - 1, 2));
		}
	}
}
