/*
 * Fades a tk2d sprite or text mesh between two alpha values as an NGUI tweener: Awake caches the
 * component's color, OnUpdate lerps alpha by the tween factor, and the alpha setter writes the
 * color back.
 */
using UnityEngine;

/// <summary>
/// Tween the object's alpha.
/// </summary>

[UnityEngine.AddComponentMenu("NGUI/Tween/Alpha")]
public class TweenTKAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	private UnityEngine.Transform mTrans;
	private UIWidget mWidget;
	private UIPanel mPanel;

	private tk2dSprite spr;
	private tk2dTextMesh lbl;
	private Color c;
	public float alpha {
		get { return c.a; }
		set {
			c.a = value;
			if(spr != null) spr.color = c;
			if(lbl != null) lbl.color = c;
		}
	}

	/// <summary>
	/// A sprite takes precedence, and the text mesh is looked up only when there is no sprite. With
	/// neither component present, alpha changes nothing visible.
	/// </summary>
	private void Awake(){
		spr = GetComponent<tk2dSprite>();
		if(spr != null) {
			c = spr.color;
		} else {
			lbl = GetComponent<tk2dTextMesh>();
			if(lbl != null) {
				c = lbl.color;
			}
		}
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	static public TweenTKAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenTKAlpha comp = UITweener.Begin<TweenTKAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		// A zero or negative duration jumps straight to the target alpha and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenTKAlpha Begin (GameObject go, float duration, float alphaFrom, float alphaTo)
	{
		TweenTKAlpha comp = UITweener.Begin<TweenTKAlpha>(go, duration);
		comp.from = alphaFrom;
		comp.to = alphaTo;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
