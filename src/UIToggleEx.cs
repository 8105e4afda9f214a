/*
 * Extends the NGUI toggle so its label and sprite colours follow the checked state, and checking
 * one toggle unchecks the others in its group. The value setter, Start, Set and the press and
 * hover handlers all recolour the label from the shared colour fields. A click flips value, which
 * then runs the group loop.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/ToggleEx")]
public class UIToggleEx : UIToggle
{
	[HideInInspector]
	public UILabel	textLabel;

	[HideInInspector]
	public UISprite sprite;

	[HideInInspector]
	public object param;

	[HideInInspector]
	public Color NormalColor = Color.white;

	[HideInInspector]
	public Color CheckColor = Color.white;

	[HideInInspector]
	public Color PressColor = Color.white;

	[HideInInspector]
	public Color NormalSpriteColor = Color.white;

	[HideInInspector]
	public Color CheckSpriteColor = Color.white;

	#region PUBLIC_EVENT_HANLDER

	/// <summary>
	/// Hides the base property, so only assignments made through a UIToggleEx reference run this
	/// colouring and group logic.
	/// </summary>
	public new bool value
	{
		get 
		{
			return base.value;
		}

		set
		{
			base.value = value;

			if (base.value)
			{
				if (textLabel != null)
					textLabel.color = CheckColor;
					
				if (sprite != null)
					sprite.color = CheckSpriteColor;

				// Walks the global toggle list and casts each other toggle in the same non-zero
				// group to UIToggleEx. It unchecks that toggle through this same setter, so its
				// colours reset too.
				for (int i = 0, len = UIToggle.list.size; i < len; ++i)
				{
					UIToggle cb = UIToggle.list[i];

					if (cb == this) continue;
					if (cb.group != this.group) continue;
					if (this.group == 0) continue;

					((UIToggleEx)cb).value = false;
				}
			}
			else
			{
				if (textLabel != null)
					textLabel.color = NormalColor;
						
				if (sprite != null)
					sprite.color = NormalSpriteColor;

				// Calls the override below, which passes to base.Set with notification and
				// recolours the label again.
				Set(false, true);
			}
		}
	}
	
	public string text
	{
		get { return textLabel != null ? textLabel.text : string.Empty; }
		set { if (textLabel != null) textLabel.text = value; }
	}

	public void Start()
	{
		if (value)
		{
			if (textLabel != null)
				textLabel.color = CheckColor;

			if (sprite != null)
				sprite.color = CheckSpriteColor;
		}
		else
		{
			if (textLabel != null)
				textLabel.color = NormalColor;

			if (sprite != null)
				sprite.color = NormalSpriteColor;
		}

		base.Start();
	}

	void OnClick()
	{
		// Ignore right mouse button clicks
		if (enabled && isColliderEnabled && UICamera.currentTouchID != -2)
		{
			value = !value;
		}
	}

	void OnPress(bool bPress)
	{
		if (textLabel != null)
		{
			if (bPress)
			{
				// A press only recolours the label when PressColor differs from NormalColor; on
				// release the label gets back its checked or normal colour.
				if (PressColor != NormalColor)
					textLabel.color = PressColor;
			}
			else
			{
				textLabel.color = value ? CheckColor : NormalColor;
			}
		}
	}

	protected void OnHover(bool isOver)
	{
		if (textLabel != null)
		{
			if (isOver)
			{
				if (PressColor != NormalColor)
					textLabel.color = PressColor;
			}
			else
			{
				textLabel.color = value ? CheckColor : NormalColor;
			}
		}
	}

	public void Set(bool state, bool notify = true)
	{
		 base.Set(state, notify);

		 if (textLabel != null)
			textLabel.color = state ? CheckColor : NormalColor;
	}
	#endregion
}
