// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, text meshes, UI buttons, scroll areas and the sprite
// animator, with only the members the game's scripts use. There is no mesh or font data: sprites and text
// keep their colour, scale and text; a tap on a button is SimulateClick(), which raises OnClick.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	private Color mColor = Color.white;
	private Vector3 mScale = Vector3.one;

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

	public Vector3 scale
	{
		get
		{
			return mScale;
		}
		set
		{
			mScale = value;
		}
	}

	/// <summary>
	/// Local bounds of the sprite's mesh; a sprite without mesh data has empty bounds at its origin.
	/// </summary>
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, Vector3.zero);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	private Rect mClipRect = new Rect(0f, 0f, 1f, 1f);

	public Rect ClipRect
	{
		get
		{
			return mClipRect;
		}
		set
		{
			mClipRect = value;
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	private string mText = string.Empty;
	private Color mColor = Color.white;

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

	/// <summary>
	/// Without font data, the estimate takes each character as one unit wide and each line as one unit
	/// high, left-aligned from the origin and going down.
	/// </summary>
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? string.Empty).Split('\n');
		int width = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			width = Mathf.Max(width, lines[i].Length);
		}
		Vector3 size = new Vector3(width, lines.Length, 0f);
		return new Bounds(new Vector3(size.x * 0.5f, -size.y * 0.5f, 0f), size);
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	/// <summary>
	/// What a tap on the button does: raises OnClick.
	/// </summary>
	public void SimulateClick()
	{
		if (OnClick != null)
		{
			OnClick();
		}
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	private float mValue;

	/// <summary>
	/// Scroll position, 0 (start) to 1 (end).
	/// </summary>
	public float Value
	{
		get
		{
			return mValue;
		}
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		mValue = Mathf.Clamp01(newScrollPercent);
	}
}

public class tk2dSpriteAnimationFrame
{
}

public class tk2dSpriteAnimationClip
{
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

/// <summary>
/// Plays its clip once (scaled time, ClipFps frames a second) and calls AnimationCompleted at the end.
/// The clip is the animator's default one; with no animation library its frame count is a stand-in value.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	private const int DefaultFrameCount = 10;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private tk2dSpriteAnimationClip mDefaultClip;
	private tk2dSpriteAnimationClip mCurrentClip;
	private float mClipFps = 30f;
	private float mFrameTime;
	private bool mPlaying;
	private bool mPaused;

	public tk2dSpriteAnimationClip DefaultClip
	{
		get
		{
			if (mDefaultClip == null)
			{
				mDefaultClip = new tk2dSpriteAnimationClip();
				mDefaultClip.frames = new tk2dSpriteAnimationFrame[DefaultFrameCount];
				for (int i = 0; i < DefaultFrameCount; i++)
				{
					mDefaultClip.frames[i] = new tk2dSpriteAnimationFrame();
				}
			}
			return mDefaultClip;
		}
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get
		{
			return mCurrentClip;
		}
	}

	public float ClipFps
	{
		get
		{
			return mClipFps;
		}
		set
		{
			mClipFps = value;
		}
	}

	public bool Paused
	{
		get
		{
			return mPaused;
		}
	}

	public void Play()
	{
		mCurrentClip = DefaultClip;
		mClipFps = mCurrentClip.fps;
		mFrameTime = 0f;
		mPlaying = true;
		mPaused = false;
	}

	public void Pause()
	{
		mPaused = true;
	}

	public void Resume()
	{
		mPaused = false;
	}

	public void StopAndResetFrame()
	{
		mPlaying = false;
		mPaused = false;
		mFrameTime = 0f;
	}

	private void Update()
	{
		if (!mPlaying || mPaused || mCurrentClip == null)
		{
			return;
		}
		mFrameTime += Time.deltaTime * mClipFps;
		if (mFrameTime >= mCurrentClip.frames.Length)
		{
			mFrameTime = mCurrentClip.frames.Length;
			mPlaying = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, mCurrentClip);
			}
		}
	}
}
