/*
 * Extends the NGUI button so each interaction state also restyles an attached label and an extra
 * sprite. On each state change, SetState first calls Backup, which records the label's color,
 * gradient and effect settings and the extra sprite's name and color. It then lets the base button
 * handle the state. After that it tweens the label and extra sprite toward the per-state colors
 * and overwrites the label's gradient and effect fields with the per-state values. The default
 * branch restores the recorded values, so they must be captured before any other state is applied.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/ButtonEx"), ExecuteInEditMode]
public class UIButtonEx : UIButton {

	/// <summary>
	/// Label whose color, gradient and effect follow the button state; when it is null, the label
	/// styling steps in SetState are skipped.
	/// </summary>
	[HideInInspector]
	public UILabel textLabel;
	[HideInInspector]
	public UISprite subSprite;
	/// <summary>
	/// Extra sprite whose name and color change with the state; when it is null, that part of
	/// SetState is skipped.
	/// </summary>
	[HideInInspector]
	public UISprite spriteEx;

	public string text {
		get {
			return textLabel.text;
		}
		set {
            if(textLabel != null)
                textLabel.text = value;
		}
	}

	/// <summary>
	/// Reads as white when there is no label, and writes are ignored in that case.
	/// </summary>
	public Color textColor {
		get {
			return (textLabel != null) ? textLabel.color : Color.white;
		}
		set {
			if (textLabel != null) textLabel.color = value;
		}
	}

    /// <summary>
    /// Each flag becomes the label's applyGradient value on entering its state; the normal value is
    /// read from the label itself in OnInit or Backup.
    /// </summary>
    public bool isHoverGradient;
    public bool isPressedGradient;
    public bool isDisabledGradient;
    
    protected bool isNormalGradient;

    /// <summary>
    /// Set once Backup has captured the label's normal styling, and cleared when the label becomes
    /// null so that a label assigned later is captured on the next Backup.
    /// </summary>
    bool isTextBackup = false;
    bool isSpriteBackup = false;

    /// <summary>
    /// Per-state sprite names for spriteEx; a null hover, pressed or disabled name falls back to
    /// normalSpriteEx in SetState.
    /// </summary>
    [HideInInspector]
    public string normalSpriteEx = null;
    [HideInInspector]
    public string hoverSpriteEx = null;
    [HideInInspector]
    public string pressedSpriteEx = null;
    [HideInInspector]
    public string disabledSpriteEx = null;

    public Color hoverTextColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1.0f);
    public Color hoverGradientTop = Color.white;
    public Color hoverGradientBot = new Color(0.7f, 0.7f, 0.7f);
    public UILabel.Effect hoverEffectStyle = UILabel.Effect.Shadow;
    public Color hoverEffectColor = Color.black;
    public Vector2 hoverEffectDistance = Vector2.one;

    public Color pressedTextColor = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1.0f);
    public Color pressedGradientTop = Color.white;
    public Color pressedGradientBot = new Color(0.7f, 0.7f, 0.7f);
    public UILabel.Effect pressedEffectStyle = UILabel.Effect.Shadow;
    public Color pressedEffectColor = Color.black;
    public Vector2 pressedEffectDistance = Vector2.one;

    /// <summary>
    /// Target colors for the spriteEx tween in each state; NormalSpriteColor is overwritten by the
    /// first Backup that sees a sprite.
    /// </summary>
    [HideInInspector]
    public Color NormalSpriteColor = Color.white;
    [HideInInspector]
    public Color HoverSpriteColor = Color.white;
    [HideInInspector]
    public Color PressedSpriteColor = Color.white;
    [HideInInspector]
    public Color DisableSpriteColor = Color.white;
    
    public Color disabledTextColor = CustomColor.Basic_Disable;
    public Color disabledGradientTop = Color.white;
    public Color disabledGradientBot = new Color(0.7f, 0.7f, 0.7f);
    public UILabel.Effect disabledEffectStyle = UILabel.Effect.Shadow;
    public Color disabledEffectColor = Color.black;
    public Vector2 disabledEffectDistance = Vector2.one;

    //used to revert setting after changing
    protected Color normalTextColor = CustomColor.Color_101;
    /// <summary>
    /// These are defaults only, and are replaced by the label's actual values in OnInit and in the
    /// first Backup.
    /// </summary>
    protected Color normalGradientTop = Color.white;
    protected Color normalGradientBot = new Color(0.7f, 0.7f, 0.7f);
    protected UILabel.Effect normalEffectStyle = UILabel.Effect.Shadow;
    protected Color normalEffectColor = Color.black;
    protected Vector2 normalEffectDistance = Vector2.one;

	/// <summary>
	/// Captures the label's normal styling and the sprite name, but not the sprite color, and does
	/// not set the backup flags, so the first Backup reads them again from the label and sprite as
	/// they are at that moment.
	/// </summary>
	protected override void OnInit () {
		base.OnInit ();

        if (textLabel != null)
        {
            normalTextColor = textLabel.color;
            normalGradientTop = textLabel.gradientTop;
            normalGradientBot = textLabel.gradientBottom;
            isNormalGradient = textLabel.applyGradient;
            normalEffectStyle = textLabel.effectStyle;
            normalEffectColor = textLabel.effectColor;
            normalEffectDistance = textLabel.effectDistance;
        }
        if (spriteEx != null)
        {
            normalSpriteEx = spriteEx.spriteName;
        }
	}

    /// <summary>
    /// Records normal styling only once per assigned label and sprite. Later calls leave the record
    /// alone, so a label already switched to hover or pressed styling is not re-read as normal.
    /// </summary>
    public void Backup()
    {

        if (!isTextBackup && textLabel != null)
        {
            normalTextColor = textLabel.color;
            normalGradientTop = textLabel.gradientTop;
            normalGradientBot = textLabel.gradientBottom;
            isNormalGradient = textLabel.applyGradient;
            normalEffectStyle = textLabel.effectStyle;
            normalEffectColor = textLabel.effectColor;
            normalEffectDistance = textLabel.effectDistance;
            isTextBackup = true;
        }
        else if (isTextBackup && textLabel == null)
        {
            isTextBackup = false;
        }
        if (!isSpriteBackup && spriteEx != null)
        {
            normalSpriteEx = spriteEx.spriteName;
            NormalSpriteColor = spriteEx.color;
            isSpriteBackup = true;
        }
        else if (isSpriteBackup && spriteEx == null)
        {
            isSpriteBackup = false;
        }
    }
    
    /// <summary>
    /// Backup runs before any restyling so the normal values come from a label this method has not
    /// yet changed; the base button's own state handling runs next, before this class's extra
    /// restyling.
    /// </summary>
    public override void SetState(State state, bool immediate)
    {
        Backup();

        base.SetState(state, immediate);

        switch (state)
        {
            case State.Hover:
            {
                // TweenColor.Begin starts a tween from the current color to the target over
                // duration and returns the tween component; c or s stays null when there is
                // nothing to tween.
                TweenColor c = (textLabel != null ? TweenColor.Begin(textLabel.gameObject, duration, hoverTextColor) : null);
                TweenColor s = (spriteEx != null ? TweenColor.Begin(spriteEx.gameObject, duration, HoverSpriteColor) : null);
                // A hover state with no sprite name of its own shows the normal sprite name.
                if (spriteEx != null)
                    spriteEx.spriteName = hoverSpriteEx == null ? normalSpriteEx : hoverSpriteEx;


                if (textLabel != null)
                {
                    textLabel.applyGradient = isHoverGradient;
                    textLabel.gradientTop = hoverGradientTop;
                    textLabel.gradientBottom = hoverGradientBot;
                    textLabel.effectStyle = hoverEffectStyle;
                    textLabel.effectColor = hoverEffectColor;
                    textLabel.effectDistance = hoverEffectDistance;
                }

                // For an immediate change, each tween is set straight to its end color and
                // disabled, so the new color shows at once without animating.
                if (immediate)
                {
                    if (c != null) c.value = c.to;
                    if (s != null) s.value = s.to;

                    if (c != null) c.enabled = false;
                    if (s != null) s.enabled = false;
                }

            }
            break;
            case State.Pressed:
            {
                TweenColor c =
                    (textLabel != null ? TweenColor.Begin(textLabel.gameObject, duration, pressedTextColor) : null);
                TweenColor s =
                    (spriteEx != null ? TweenColor.Begin(spriteEx.gameObject, duration, PressedSpriteColor) : null);
                // The pressed state likewise falls back to the normal sprite name.
                if (spriteEx != null)
                    spriteEx.spriteName = pressedSpriteEx == null ? normalSpriteEx : pressedSpriteEx;

                if (textLabel != null)
                {
                    textLabel.applyGradient = isPressedGradient;
                    textLabel.gradientTop = pressedGradientTop;
                    textLabel.gradientBottom = pressedGradientBot;
                    textLabel.effectStyle = pressedEffectStyle;
                    textLabel.effectColor = pressedEffectColor;
                    textLabel.effectDistance = pressedEffectDistance;
                }

                if (immediate)
                {
                    if (c != null) c.value = c.to;
                    if (s != null) s.value = s.to;

                    if (c != null) c.enabled = false;
                    if (s != null) s.enabled = false;
                }

            }
            break;
            case State.Disabled:
            {
                TweenColor c = (textLabel != null ? TweenColor.Begin(textLabel.gameObject, duration, disabledTextColor) : null);
                TweenColor s =
                    (spriteEx != null ? TweenColor.Begin(spriteEx.gameObject, duration, DisableSpriteColor) : null);
                // The disabled state likewise falls back to the normal sprite name.
                if (spriteEx != null)
                    spriteEx.spriteName = disabledSpriteEx == null ? normalSpriteEx : disabledSpriteEx;
                if (textLabel != null)
                {
                    textLabel.applyGradient = isDisabledGradient;
                    textLabel.gradientTop = disabledGradientTop;
                    textLabel.gradientBottom = disabledGradientBot;
                    textLabel.effectStyle = disabledEffectStyle;
                    textLabel.effectColor = disabledEffectColor;
                    textLabel.effectDistance = disabledEffectDistance;
                }

                if (immediate)
                {
                    if (c != null) c.value = c.to;
                    if (s != null) s.value = s.to;

                    if (c != null) c.enabled = false;
                    if (s != null) s.enabled = false;
                }

            }
            break;
            // Every state not handled above, such as Normal, restores the styling captured by
            // Backup or OnInit.
            default:
            {
                TweenColor c =
                    (textLabel != null ? TweenColor.Begin(textLabel.gameObject, duration, normalTextColor) : null);
                TweenColor s =
                    (spriteEx != null ? TweenColor.Begin(spriteEx.gameObject, duration, NormalSpriteColor) : null);
                if (spriteEx != null)
                    spriteEx.spriteName = normalSpriteEx;

                if (textLabel != null)
                {
                    textLabel.applyGradient = isNormalGradient;
                    textLabel.gradientTop = normalGradientTop;
                    textLabel.gradientBottom = normalGradientBot;
                    textLabel.effectStyle = normalEffectStyle;
                    textLabel.effectColor = normalEffectColor;
                    textLabel.effectDistance = normalEffectDistance;
                }

                if (immediate)
                {
                    if (c != null) c.value = c.to;
                    if (s != null) s.value = s.to;

                    if (c != null) c.enabled = false;
                    if (s != null) s.enabled = false;
                }
            }
            break;
        }

        // The sprite name may have changed above, so when pixelSnap is set the sprite is resized
        // to the new sprite's pixel size.
        if (spriteEx != null && pixelSnap)
            spriteEx.MakePixelPerfect();
    }

	/// <summary>
	/// Shows or hides the button's whole GameObject.
	/// </summary>
	public void SetActive(bool value)
	{
		if(this.gameObject != null)
			this.gameObject.SetActive(value);
	}

	/// <summary>
	/// Points all four of the base button's state sprite names at one sprite, so the base target no
	/// longer changes image between states; the spriteEx names are not changed.
	/// </summary>
	public void ChangeSprite(string spritename)
	{
        normalSprite = spritename;
        hoverSprite = spritename;
        pressedSprite = spritename;
        disabledSprite = spritename;
	}
}
