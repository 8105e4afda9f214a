// Stands in for the NGUI plug-in: the drawn parts of a screen (UIRect, UIWidget, UISprite, UITexture,
// UILabel, UIPanel, UIAtlas, UIDrawCall, UISpriteAnimation). Nothing is drawn: each keeps its values.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	Transform mAnchorTarget;

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	float mRectAlpha = 1f;

	public virtual float alpha
	{
		get { return mRectAlpha; }
		set { mRectAlpha = value; }
	}

	/// <summary>The object the rectangle is anchored to, or null.</summary>
	public Transform anchorTarget { get { return mAnchorTarget; } }

	public void SetAnchor(Transform t)
	{
		mAnchorTarget = t;
	}

	/// <summary>Anchors the four sides to the target's sides (relative 0..1, plus pixel offsets); nothing is laid out by anchors here.</summary>
	public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset, float right, int rightOffset, float top, int topOffset)
	{
		mAnchorTarget = go != null ? go.transform : null;
	}

	public void UpdateAnchors() { }

	public void ResetAndUpdateAnchors() { }

	/// <summary>Called when the object was moved under another parent.</summary>
	public virtual void ParentHasChanged() { }
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual void MarkAsChanged() { }

	/// <summary>Sizes the widget to its content; with nothing drawn, the size stays.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { mEffectDistance = value; }
	}

	public bool applyGradient
	{
		get { return mApplyGradient; }
		set { mApplyGradient = value; }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { mGradientTop = value; }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { mGradientBottom = value; }
	}
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector2 mClipCenter = Vector2.zero;
	[SerializeField] Vector2 mClipSize = new Vector2(300f, 200f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	/// <summary>Shifts the clipped region; a scroll view moves it opposite to its own moves.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>The centre of the clipped region, before the clip offset.</summary>
	public Vector2 clipCenter
	{
		get { return mClipCenter; }
		set { mClipCenter = value; }
	}

	/// <summary>The size of what the panel shows: its clipped region, or the screen when it does not clip.</summary>
	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return mClipSize;
		return new Vector2(Screen.width, Screen.height);
	}

	public void Refresh() { }
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None = 0,
		TextureMask = 1,
		SoftClip = 3,
		ConstrainButDontClip = 4,
	}
}

/// <summary>A sprite sheet: its texture and the names of the sprites it holds.</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<string> mSpriteNames = new List<string>();

	/// <summary>The sheet's texture; null while no atlas asset is loaded.</summary>
	public Texture texture { get; set; }

	public List<string> GetListOfSprites()
	{
		return mSpriteNames;
	}
}

/// <summary>Steps a sprite through the atlas sprites whose names start with namePrefix.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	[SerializeField] protected bool mSnap = true;

	protected UISprite mSprite;
	protected float mDelta = 0f;
	protected int frameIndex = 0;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / mFPS;
		while (rate < mDelta)
		{
			mDelta = (rate > 0f) ? mDelta - rate : 0f;
			if (++frameIndex >= mSpriteNames.Count)
			{
				frameIndex = 0;
				mActive = mLoop;
			}
			if (mActive)
			{
				mSprite.spriteName = mSpriteNames[frameIndex];
				if (mSnap) mSprite.MakePixelPerfect();
			}
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		List<string> names = mSprite.atlas.GetListOfSprites();
		for (int i = 0; i < names.Count; ++i)
			if (string.IsNullOrEmpty(mPrefix) || names[i].StartsWith(mPrefix)) mSpriteNames.Add(names[i]);
		mSpriteNames.Sort();
	}

	public void Play() { mActive = true; }

	public void Pause() { mActive = false; }
}
