using UnityEngine;

/// <summary>
/// Base of the immediate-mode GUI controls. m_ControlRectangle is the control's own rect after
/// scaling, m_DrawRectangle where it is drawn; Anchor places it inside its parent rect (0 left or
/// top, 1 right or bottom).
/// </summary>
public class GUIControl
{
	public bool Active = true;
	public Vector2 Anchor;
	protected Rect m_ControlRectangle;
	protected Rect m_DrawRectangle;

	public virtual void OnUpdate(Rect drawRect)
	{
		OnUpdate(drawRect, Anchor);
	}

	public virtual void OnUpdate(Rect drawRect, Vector2 anchor)
	{
	}

	public virtual void OnDraw(Rect drawRect)
	{
	}

	/// <summary>
	/// Scales position and size of a rect laid out for the reference screen by the factors that
	/// DrawingSettings.DetectDimensions found, as the scale type says.
	/// </summary>
	public Rect ScaleRectByScaleType(Rect rect, AVScaleType scaleType)
	{
		float scaleX = 1f;
		float scaleY = 1f;
		switch (scaleType)
		{
			case AVScaleType.Stretch:
				scaleX = DrawingSettings.ScaleX;
				scaleY = DrawingSettings.ScaleY;
				break;
			case AVScaleType.ScaleWidth:
				scaleX = DrawingSettings.ScaleX;
				scaleY = DrawingSettings.ScaleX;
				break;
			case AVScaleType.ScaleHeight:
				scaleX = DrawingSettings.ScaleY;
				scaleY = DrawingSettings.ScaleY;
				break;
			case AVScaleType.Fit:
				scaleX = Mathf.Min(DrawingSettings.ScaleX, DrawingSettings.ScaleY);
				scaleY = scaleX;
				break;
		}
		return new Rect(rect.x * scaleX, rect.y * scaleY, rect.width * scaleX, rect.height * scaleY);
	}
}
