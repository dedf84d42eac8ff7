// Stand-in for the iTween plug-in's iTweenEvent: moves its object in a straight line along
// Values["path"] or to Values["position"], with no easing, then sends Values["oncomplete"].
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = string.Empty;

	private Dictionary<string, object> values = new Dictionary<string, object>();
	private bool playing;
	private float elapsed;
	private Vector3 from;

	public Dictionary<string, object> Values
	{
		get { return values; }
		set { values = value; }
	}

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		return (iTweenEvent)obj.components.Find(c => c is iTweenEvent && ((iTweenEvent)c).tweenName == name);
	}

	public void Play()
	{
		playing = true;
		elapsed = 0f;
		from = transform.position;
	}

	/// <summary>Ends the tween with no message.</summary>
	public void Stop()
	{
		playing = false;
	}

	private void Update()
	{
		if (!playing)
			return;

		bool unscaled = values.ContainsKey("ignoretimescale") && (bool)values["ignoretimescale"];
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		// A missing time key throws here, where iTween falls back to one second.
		float t = Mathf.Min(1f, elapsed / Convert.ToSingle(values["time"]));
		if (values.ContainsKey("path"))
			transform.position = Along((Vector3[])values["path"], t);
		else if (values.ContainsKey("position"))
			transform.position = from + ((Vector3)values["position"] - from) * t;
		if (t < 1f)
			return;

		playing = false;
		if (values.ContainsKey("oncomplete"))
		{
			GameObject target = values.ContainsKey("oncompletetarget") ? (GameObject)values["oncompletetarget"] : gameObject;
			target.SendMessage((string)values["oncomplete"]);
		}
	}

	private static Vector3 Along(Vector3[] path, float t)
	{
		float length = 0f;
		for (int i = 1; i < path.Length; i++)
			length += (path[i] - path[i - 1]).magnitude;

		float left = t * length;
		for (int i = 1; i < path.Length; i++)
		{
			float segment = (path[i] - path[i - 1]).magnitude;
			if (left <= segment && segment > 0f)
				return path[i - 1] + (path[i] - path[i - 1]) * (left / segment);
			left -= segment;
		}
		return path[path.Length - 1];
	}
}
