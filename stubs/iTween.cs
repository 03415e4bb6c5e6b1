// Stand-in for iTween, which no registry serves: RotateTo, ScaleTo and FadeTo advance on the
// frames with their easing, end on the target, then send onComplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, easeInOutCubic }

	Hashtable args;
	int kind; // 0 rotate, 1 scale, 2 fade
	Vector3 from, to;
	float elapsed, delay, time;
	EaseType ease;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, args, 0);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, args, 1);
	}

	public static void FadeTo (GameObject target, Hashtable args)
	{
		Launch (target, args, 2);
	}

	static void Launch (GameObject target, Hashtable args, int kind)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.kind = kind;
		tween.delay = Number (args, "delay", 0);
		tween.time = Number (args, "time", 1);
		object type = args ["easetype"] ?? EaseType.easeOutExpo;
		tween.ease = type is string text ? Enum.Parse<EaseType> (text) : (EaseType)type;
		Vector3 from = tween.from = tween.Value ();
		tween.to = kind == 2 ? new Vector3 (Number (args, "alpha", 0), 0, 0)
			: new Vector3 (Number (args, "x", from.x), Number (args, "y", from.y), Number (args, "z", from.z));
	}

	static float Number (Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;
	}

	Vector3 Value ()
	{
		if (kind == 0)
			return transform.eulerAngles;
		if (kind == 1)
			return transform.localScale;
		// Real iTween's FadeTo also fades the target's children unless includechildren is false;
		// here only the alpha of the target's own first Renderer changes, and an amount key is
		// ignored.
		return new Vector3 (GetComponent<Renderer> ().material.color.a, 0, 0);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float p = Math.Clamp ((elapsed - delay) / time, 0, 1);
		float e = p == 1 ? 1 : ease == EaseType.easeOutExpo ? 1 - (float)Math.Pow (2, -10 * p)
			: p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow (2 - 2 * p, 3) / 2;
		Vector3 v = new Vector3 (from.x * (1 - e) + to.x * e, from.y * (1 - e) + to.y * e, from.z * (1 - e) + to.z * e);
		if (kind == 0)
			transform.eulerAngles = v;
		else if (kind == 1)
			transform.localScale = v;
		else
			GetComponent<Renderer> ().material.color.a = v.x;
		if (p < 1)
			return;
		Destroy (this);
		GameObject target = args ["oncompletetarget"] as GameObject ?? gameObject;
		if (args ["oncomplete"] is string method)
			target.SendMessage (method, args ["oncompleteparams"]);
	}
}
