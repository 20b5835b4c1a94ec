/*
 * Draws a texture inside a GUI control that is sized by a scale type and positioned by an anchor.
 * The texture is either a plain Texture2D or the Texture held by a SmartTexture2D. Each
 * constructor scales the given rectangle into m_ControlRectangle and then places m_DrawRectangle
 * inside drawRect. OnUpdate moves that rectangle only when the parent rectangle changes. OnDraw
 * paints it, faded by Alpha when needed, while it overlaps the passed rectangle horizontally.
 */
using UnityEngine;

public class GUITextureControl : GUIControl
{
	public Texture2D DrawTexture;
	public SmartTexture2D DrawTex;
	Rect m_PreviousDrawRect;
	public float Alpha = 1.0f;

	public GUITextureControl(Texture2D tex, Rect drawRect, AVScaleType scaleType)
	{
		DrawTexture = tex;
		m_ControlRectangle = ScaleRectByScaleType(drawRect, scaleType);
		// The free space (parent size minus scaled size) is shared out by Anchor, then the scaled
		// rect's own offset is added; e.g. drawRect x 0, width 200, scaled width 100, offset 0 and
		// Anchor.x 0.5 give x = 0 + 100*0.5 + 0 = 50.
		m_DrawRectangle = new Rect(drawRect.x + (drawRect.width - m_ControlRectangle.width)*Anchor.x + m_ControlRectangle.x,drawRect.y + (drawRect.height - m_ControlRectangle.height)*Anchor.y + m_ControlRectangle.y,m_ControlRectangle.width,m_ControlRectangle.height);
	}
	
	public GUITextureControl(Texture2D tex, Rect drawRect, AVScaleType scaleType, Vector2 anchor)
	{
		DrawTexture = tex;
		m_ControlRectangle = ScaleRectByScaleType(drawRect, scaleType);
		// Anchor must be assigned before the draw rectangle is built, because that line reads it.
		Anchor = anchor;
		m_DrawRectangle = new Rect(drawRect.x + (drawRect.width - m_ControlRectangle.width)*Anchor.x + m_ControlRectangle.x,drawRect.y + (drawRect.height - m_ControlRectangle.height)*Anchor.y + m_ControlRectangle.y,m_ControlRectangle.width,m_ControlRectangle.height);
	}
	
	public GUITextureControl(SmartTexture2D tex, Rect drawRect, AVScaleType scaleType)
	{
		DrawTex = tex;
		m_ControlRectangle = ScaleRectByScaleType(drawRect, scaleType);
		m_DrawRectangle = new Rect(drawRect.x + (drawRect.width - m_ControlRectangle.width)*Anchor.x + m_ControlRectangle.x,drawRect.y + (drawRect.height - m_ControlRectangle.height)*Anchor.y + m_ControlRectangle.y,m_ControlRectangle.width,m_ControlRectangle.height);
	}
	
	public GUITextureControl(SmartTexture2D tex, Rect drawRect, AVScaleType scaleType, Vector2 anchor)
	{
		DrawTex = tex;
		m_ControlRectangle = ScaleRectByScaleType(drawRect, scaleType);
		Anchor = anchor;
		m_DrawRectangle = new Rect(drawRect.x + (drawRect.width - m_ControlRectangle.width)*Anchor.x + m_ControlRectangle.x,drawRect.y + (drawRect.height - m_ControlRectangle.height)*Anchor.y + m_ControlRectangle.y,m_ControlRectangle.width,m_ControlRectangle.height);
	}
	
	public override void OnUpdate(Rect drawRect)
	{
		OnUpdate(drawRect, Anchor);
	}
	
	public override void OnUpdate(Rect drawRect, Vector2 anchor)
	{
		// Only x and y are recomputed, and only when drawRect differs from the last one seen, so
		// an anchor passed with an unchanged rect is not applied here; width and height keep their
		// constructor values.
		if (m_PreviousDrawRect != drawRect)
		{
			m_PreviousDrawRect = drawRect;
			m_DrawRectangle.x = drawRect.x + (drawRect.width - m_ControlRectangle.width)*anchor.x + m_ControlRectangle.x;
			m_DrawRectangle.y = drawRect.y + (drawRect.height - m_ControlRectangle.height)*anchor.y + m_ControlRectangle.y;
		}
		
		// The base receives this control's placed rectangle, not the parent rectangle.
		base.OnUpdate(m_DrawRectangle, anchor);
	}
	
	public override void OnDraw(Rect drawRect)
	{
		if (Active)
		{
			if (DrawTexture != null)
			{
				// Only horizontal overlap is tested: a control wholly left or right of drawRect is
				// skipped, while one above or below is still drawn.
				if (m_DrawRectangle.x + m_DrawRectangle.width > drawRect.x && m_DrawRectangle.x < drawRect.x + drawRect.width)
				{
					if (Alpha != 1.0f)
					{
						// GUI.color tints everything drawn after it, so it is set back to white
						// straight after the draw to keep later GUI calls unfaded.
						GUI.color = new Color(1.0f, 1.0f, 1.0f, Alpha);
						GUI.DrawTexture(m_DrawRectangle,DrawTexture);
						GUI.color = Color.white;
					}
					else
					{
						GUI.DrawTexture(m_DrawRectangle,DrawTexture);
					}
				}
			}
			
			// If both textures are set, both are drawn into the same rectangle, DrawTexture first
			// and DrawTex on top.
			if (DrawTex != null)
			{
				if (m_DrawRectangle.x + m_DrawRectangle.width > drawRect.x && m_DrawRectangle.x < drawRect.x + drawRect.width)
				{
					if (Alpha != 1.0f)
					{
						GUI.color = new Color(1.0f, 1.0f, 1.0f, Alpha);
						GUI.DrawTexture(m_DrawRectangle,DrawTex.Texture);
						GUI.color = Color.white;
					}
					else
					{
						GUI.DrawTexture(m_DrawRectangle,DrawTex.Texture);
					}
				}
			}
		}
		
		// The base draw runs whether or not the control is Active.
		base.OnDraw(drawRect);
	}
}
