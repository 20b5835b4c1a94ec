using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: the save format's key/value scramble, rounding, dates and the UI ease tweens.
/// </summary>
public static class AVUtility
{
	/// <summary>
	/// The save format's encoding of secure keys and values: the text is reversed, then letters are
	/// rotated by 13 within their case and digits by 5; other characters are kept. Applying it
	/// twice gives the text back.
	/// </summary>
	public static string ScrambleStringFlip(string text)
	{
		StringBuilder result = new StringBuilder(text.Length);
		for (int i = text.Length - 1; i >= 0; i--)
		{
			char c = text[i];
			if (c >= 'a' && c <= 'z')
			{
				c = (char)('a' + (c - 'a' + 13) % 26);
			}
			else if (c >= 'A' && c <= 'Z')
			{
				c = (char)('A' + (c - 'A' + 13) % 26);
			}
			else if (c >= '0' && c <= '9')
			{
				c = (char)('0' + (c - '0' + 5) % 10);
			}
			result.Append(c);
		}
		return result.ToString();
	}

	/// <summary>
	/// Rounds to the nearest int; halves go to the even neighbour, as Unity's Mathf.RoundToInt.
	/// </summary>
	public static int RoundFloatToInt(float value)
	{
		return (int)Math.Round(value);
	}

	/// <summary>
	/// The first moment after 'from' that falls on the given weekday at the given time of day
	/// (a week later when that day is today and the time has passed).
	/// </summary>
	public static DateTime GetNextOccurringDay(DateTime from, DayOfWeek day, TimeSpan timeOfDay)
	{
		int daysAhead = ((int)day - (int)from.DayOfWeek + 7) % 7;
		DateTime result = from.Date.AddDays(daysAhead) + timeOfDay;
		if (result <= from)
		{
			result = result.AddDays(7);
		}
		return result;
	}

	/// <summary>
	/// Moves the object's local position to localPos over duration seconds, easing in and out.
	/// </summary>
	public static void TweenPositionEaseInOut(GameObject go, float duration, Vector3 localPos)
	{
		TweenPosition tween = TweenPosition.Begin(go, duration, localPos);
		tween.method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// Scales the object's local scale to scale over duration seconds, easing in and out.
	/// </summary>
	public static void TweenScaleEaseInOut(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = TweenScale.Begin(go, duration, scale);
		tween.method = UITweener.Method.EaseInOut;
	}
}
