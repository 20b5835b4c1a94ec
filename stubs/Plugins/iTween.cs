// Stand-in for the iTween animation plug-in: Hash and MoveBy, a real move of the object in the frame loop.
// Arguments read: x, y, z, amount, time (default 1 s), delay, easeType (linear, easeInOutExpo; default
// easeOutExpo), loopType (none, loop, pingPong).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 amount;
	private float time = 1f;
	private float delay;
	private string easeType = "easeoutexpo";
	private string loopType = "none";
	private float elapsed;
	private float applied;
	private bool reverse;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves the object by the given amount along its own axes over `time` seconds.
	/// </summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		foreach (DictionaryEntry entry in args)
		{
			string key = entry.Key.ToString().ToLowerInvariant();
			object v = entry.Value;
			switch (key)
			{
				case "amount":
					tween.amount = (Vector3)v;
					break;
				case "x":
					tween.amount.x = Convert.ToSingle(v);
					break;
				case "y":
					tween.amount.y = Convert.ToSingle(v);
					break;
				case "z":
					tween.amount.z = Convert.ToSingle(v);
					break;
				case "time":
					tween.time = Convert.ToSingle(v);
					break;
				case "delay":
					tween.delay = Convert.ToSingle(v);
					break;
				case "easetype":
					tween.easeType = v.ToString().ToLowerInvariant();
					break;
				case "looptype":
					tween.loopType = v.ToString().ToLowerInvariant();
					break;
			}
		}
	}

	private void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float eased = Ease(percent);
		float target = reverse ? 1f - eased : eased;
		transform.Translate(amount * (target - applied));
		applied = target;
		if (percent < 1f)
		{
			return;
		}
		elapsed = 0f;
		switch (loopType)
		{
			case "loop":
				transform.Translate(amount * -applied);
				applied = 0f;
				break;
			case "pingpong":
				reverse = !reverse;
				break;
			default:
				Destroy(this);
				break;
		}
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
			case "linear":
				return t;
			case "easeinoutexpo":
				if (t <= 0f || t >= 1f)
				{
					return t;
				}
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) * 0.5f : 1f - Mathf.Pow(2f, -20f * t + 10f) * 0.5f;
			default:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
