// Stand-in for the NGUI UI plug-in: only the widgets, tweens and helpers the game's scripts use.
// Widgets keep their text and colour; tweens animate their value in the frame loop.
using UnityEngine;

/// <summary>
/// Widgets keep colour and text as plain fields; each tween's Begin takes the current value as its
/// start, and a duration of 0 or less jumps straight to the end value.
/// </summary>
public class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
	private Color mColor = Color.white;

	public Color color
	{
		get
		{
			return mColor;
		}
		set
		{
			mColor = value;
		}
	}
}

public class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
}

public class UITiledSprite : UISprite
{
}

public class UILabel : UIWidget
{
	private string mText = string.Empty;

	public string text
	{
		get
		{
			return mText;
		}
		set
		{
			mText = value;
		}
	}
}

public class UIPanel : UIRect
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
}

/// <summary>
/// Holds no items in this stub, and Clear does nothing. NGUI's BetterList, by contrast, is a
/// growing list whose Clear sets its size back to 0.
/// </summary>
public class BetterList<T>
{
	public void Clear()
	{
	}
}

/// <summary>
/// Base of the tweens: the factor runs from 0 to 1 over `duration` seconds (after `delay`) in Update,
/// scaled time unless ignoreTimeScale; each step calls OnUpdate(eased factor, finished), and the tween
/// disables itself at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseOut,
		EaseInOut,
		EaseOutBack
	}

	public Method method = Method.Linear;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;

	private bool mStarted;
	private float mStartTime;
	private float mFactor;
	private float mDirection = 1f;

	/// <summary>
	/// Plays once in this stub. NGUI's tweens can also loop or ping-pong by their style, apply an
	/// animation curve and call finished callbacks; this stub has none of these.
	/// </summary>
	private void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
		{
			return;
		}
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseOut:
				val = Mathf.Sin(val * Mathf.PI * 0.5f);
				break;
			case Method.EaseInOut:
				val = val - Mathf.Sin(val * Mathf.PI * 2f) / (Mathf.PI * 2f);
				break;
			case Method.EaseOutBack:
				const float s = 1.70158f;
				float t = val - 1f;
				val = t * t * ((s + 1f) * t + s) + 1f;
				break;
		}
		OnUpdate(val, isFinished);
	}

	/// <summary>
	/// Back to the start of the current direction, sampled there; the delay counts again.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Adds the tween to the object (or reuses the one there) and starts it forward from factor 0.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get
		{
			return transform.localPosition;
		}
		set
		{
			transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get
		{
			return transform.localRotation;
		}
		set
		{
			transform.localRotation = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(from + (to - from) * factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get
		{
			return transform.localScale;
		}
		set
		{
			transform.localScale = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>
/// Fades the alpha of the object's NGUI widget; an object without one keeps its look.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			// Only a UIWidget is faded here. NGUI's TweenAlpha also fades panels through
			// UIRect.alpha, as well as sprite renderers.
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color.a : 1f;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				Color c = widget.color;
				c.a = value;
				widget.color = c;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>
/// Tweens the colour of the object's NGUI widget.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color : Color.white;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.color = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
