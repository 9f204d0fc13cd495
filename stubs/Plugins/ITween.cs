// Stand-in for iTween: MoveTo along a path and RotateTo, run by a component added to the moved object, with
// speed/time, delay, loop type and the oncomplete callback; Pause and Resume. Every ease is linear.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One tween on its object. Added by MoveTo/RotateTo; each frame it advances by Time.deltaTime. At the end
/// of a run it sends "oncomplete" (with "oncompleteparams") to the object and removes itself, or, when
/// looping, starts the next run after the delay again. Destroying the component stops the tween.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	/// <summary>"move" or "rotate".</summary>
	public string type;
	/// <summary>Seconds one run takes (from "speed" when given, else "time", default 1).</summary>
	public float time;
	/// <summary>Seconds waited before each run.</summary>
	public float delay;
	public EaseType easeType = EaseType.linear;
	public LoopType loopType = LoopType.none;
	/// <summary>True while a run is in progress (not during the delay).</summary>
	public bool isRunning;
	/// <summary>True while paused by iTween.Pause.</summary>
	public bool isPaused;

	Hashtable args;
	bool started;
	bool finished;
	bool reverse;
	float waitLeft;
	float runningTime;
	Vector3[] points;
	float[] lengths;
	float totalLength;
	Vector3 fromRotation;
	Vector3 toRotation;

	/// <summary>Moves the object along args["path"] (Vector3[]) or to args["position"] (Vector3), in world space.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	/// <summary>Rotates the object to the Euler angles args["rotation"] (Vector3), in world space, the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate");
	}

	/// <summary>Pauses every tween on the object.</summary>
	public static void Pause(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.isPaused = true;
			item.enabled = false;
		}
	}

	/// <summary>Resumes every tween on the object.</summary>
	public static void Resume(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.isPaused = false;
			item.enabled = true;
		}
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		// Keys are case-insensitive, as iTween unifies them to lower case.
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry item in args)
			clean[item.Key.ToString().ToLowerInvariant()] = item.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = clean;
		tween.delay = clean.Contains("delay") ? ToFloat(clean["delay"]) : 0f;
		tween.time = clean.Contains("time") ? ToFloat(clean["time"]) : 1f;
		tween.loopType = ParseLoopType(clean["looptype"]);
		tween.waitLeft = tween.delay;
	}

	static float ToFloat(object value)
	{
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	static LoopType ParseLoopType(object value)
	{
		if (value == null)
			return LoopType.none;
		if (value is LoopType)
			return (LoopType)value;
		LoopType parsed;
		if (Enum.TryParse(value.ToString(), true, out parsed) && Enum.IsDefined(typeof(LoopType), parsed))
			return parsed;
		return LoopType.none;
	}

	void Update()
	{
		if (finished || args == null)
			return;
		float dt = Time.deltaTime;
		if (waitLeft > 0f)
		{
			waitLeft -= dt;
			if (waitLeft > 0f)
				return;
			// The run starts when the delay ends, so only the rest of this frame counts.
			dt = -waitLeft;
			waitLeft = 0f;
		}
		if (!started)
			Begin();
		isRunning = true;
		runningTime += dt;
		float percentage = time > 0f ? Mathf.Clamp01(runningTime / time) : 1f;
		if (percentage >= 1f)
		{
			Apply(reverse ? 0f : 1f);
			Complete();
		}
		else
		{
			Apply(reverse ? 1f - percentage : percentage);
		}
	}

	void Begin()
	{
		started = true;
		// A newer tween of the same kind replaces one still running on the object.
		foreach (iTween item in GetComponents<iTween>())
		{
			if (item != this && item.type == type && item.isRunning && !item.finished)
			{
				item.finished = true;
				item.isRunning = false;
				Destroy(item);
			}
		}
		if (type == "move")
			BeginMove();
		else
			BeginRotate();
	}

	void BeginMove()
	{
		Vector3[] supplied;
		if (args["path"] is Vector3[])
			supplied = (Vector3[])args["path"];
		else if (args["position"] is Vector3)
			supplied = new Vector3[] { (Vector3)args["position"] };
		else
			supplied = new Vector3[0];
		// As iTween does, a path that does not start where the object is gets the object's position in front.
		Vector3 current = transform.position;
		if (supplied.Length == 0 || current != supplied[0])
		{
			points = new Vector3[supplied.Length + 1];
			points[0] = current;
			Array.Copy(supplied, 0, points, 1, supplied.Length);
		}
		else
		{
			points = (Vector3[])supplied.Clone();
		}
		lengths = new float[points.Length];
		totalLength = 0f;
		for (int i = 1; i < points.Length; i++)
		{
			totalLength += Vector3.Distance(points[i - 1], points[i]);
			lengths[i] = totalLength;
		}
		if (args.Contains("speed"))
		{
			float speed = ToFloat(args["speed"]);
			time = speed > 0f ? totalLength / speed : 0f;
		}
	}

	void BeginRotate()
	{
		fromRotation = transform.eulerAngles;
		Vector3 target = args["rotation"] is Vector3 ? (Vector3)args["rotation"] : fromRotation;
		toRotation = new Vector3(Clerp(fromRotation.x, target.x), Clerp(fromRotation.y, target.y), Clerp(fromRotation.z, target.z));
		if (args.Contains("speed"))
		{
			float speed = ToFloat(args["speed"]);
			time = speed > 0f ? Vector3.Distance(fromRotation, toRotation) / speed : 0f;
		}
	}

	// End angle reached from start the short way round (degrees).
	static float Clerp(float start, float end)
	{
		if (end - start < -180f)
			return 360f + end;
		if (end - start > 180f)
			return end - 360f;
		return end;
	}

	void Apply(float percentage)
	{
		if (type == "move")
			transform.position = PointAt(percentage * totalLength);
		else
			transform.rotation = Quaternion.Euler(Vector3.Lerp(fromRotation, toRotation, percentage));
	}

	Vector3 PointAt(float distance)
	{
		if (points.Length == 0)
			return transform.position;
		for (int i = 1; i < points.Length; i++)
		{
			if (distance <= lengths[i])
			{
				float segment = lengths[i] - lengths[i - 1];
				float t = segment > 0f ? (distance - lengths[i - 1]) / segment : 1f;
				return Vector3.Lerp(points[i - 1], points[i], t);
			}
		}
		return points[points.Length - 1];
	}

	void Complete()
	{
		isRunning = false;
		runningTime = 0f;
		switch (loopType)
		{
		case LoopType.loop:
			// Rewinds at once, as iTween does, then runs again after the delay.
			Apply(0f);
			waitLeft = delay;
			break;
		case LoopType.pingPong:
			reverse = !reverse;
			waitLeft = delay;
			break;
		default:
			finished = true;
			Destroy(this);
			break;
		}
		string method = args["oncomplete"] as string;
		if (method != null)
		{
			object param = args["oncompleteparams"];
			if (param != null)
				gameObject.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
			else
				gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}
}
