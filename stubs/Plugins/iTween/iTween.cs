// Stand-in for iTween (the tweening library for Unity): Hash, ValueTo and RotateFrom with the ease types the
// game names. A tween is a component on the target that runs for the given time, in game time or, with
// "ignoretimescale", in real time; ValueTo sends the eased value each frame to the "onupdate" method of
// "onupdatetarget" (SendMessage), RotateFrom turns the object from the given angles back to its own.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutQuad,
		easeOutSine,
		easeInOutSine,
		linear,
		easeInBack,
		easeOutBack,
		easeOutElastic,
	}

	private Hashtable args;
	private float duration;
	private float elapsed;
	private bool realTime;
	private EaseType easeType = EaseType.linear;
	private float fromValue;
	private float toValue;
	private bool rotate;
	private Quaternion fromRotation;
	private Quaternion toRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.fromValue = Convert.ToSingle(args["from"]);
		tween.toValue = Convert.ToSingle(args["to"]);
	}

	public static void RotateFrom(GameObject target, Vector3 rotation, float time)
	{
		iTween tween = Launch(target, Hash("time", time));
		tween.rotate = true;
		tween.toRotation = target.transform.rotation;
		tween.fromRotation = Quaternion.Euler(rotation);
		target.transform.rotation = tween.fromRotation;
	}

	private static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.ContainsKey("easetype"))
			tween.easeType = (EaseType)args["easetype"];
		return tween;
	}

	private void Update()
	{
		elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
		float eased = Ease(easeType, t);
		if (rotate)
		{
			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, eased);
		}
		else if (args.ContainsKey("onupdate"))
		{
			GameObject receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			if (receiver != null)
				receiver.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * eased, SendMessageOptions.DontRequireReceiver);
		}
		if (t >= 1f)
			Destroy(this);
	}

	private static float Ease(EaseType type, float t)
	{
		const float back = 1.70158f;
		switch (type)
		{
		case EaseType.easeOutQuad:
			return 1f - (1f - t) * (1f - t);
		case EaseType.easeOutSine:
			return (float)Math.Sin(t * Math.PI / 2);
		case EaseType.easeInOutSine:
			return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
		case EaseType.easeInBack:
			return t * t * ((back + 1f) * t - back);
		case EaseType.easeOutBack:
			float u = t - 1f;
			return 1f + u * u * ((back + 1f) * u + back);
		case EaseType.easeOutElastic:
			if (t <= 0f || t >= 1f)
				return t <= 0f ? 0f : 1f;
			return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
		default:
			return t;
		}
	}
}
