// Stand-in for iTween (an outside tweening library): RotateTo alone, turning an object's local
// Euler angles frame by frame through the engine loop, eased in and out (cubic).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutCubic }
	Vector3 m_From, m_To;
	float m_Time, m_Elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// A new turn of the same object takes over from the one still running.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.m_From = tween.m_To = target.transform.localEulerAngles;
		if (args.Contains("x")) tween.m_To.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween.m_To.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) tween.m_To.z = Convert.ToSingle(args["z"]);
		tween.m_Time = Convert.ToSingle(args["time"]);
		tween.m_Elapsed = 0;
		tween.enabled = true;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Elapsed / m_Time;
		if (t >= 1)
		{
			transform.localEulerAngles = m_To;
			enabled = false;
			return;
		}
		float eased = t < 0.5f ? 4 * t * t * t : 1 - MathF.Pow(2 - 2 * t, 3) / 2;
		transform.localEulerAngles = Vector3.Lerp(m_From, m_To, eased);
	}
}
