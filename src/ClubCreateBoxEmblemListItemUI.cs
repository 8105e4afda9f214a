/*
 * One selectable cell shared by several emblem pickers. Each Apply overload takes one kind of
 * emblem record, stores its uID and draws it on the texture or sprite. It returns false on null
 * data and leaves any earlier uID unchanged. SetValue shows or hides the selection sprite,
 * SetTextureColor switches the texture between the active colour and a dim grey, and a click
 * reports the stored uID through onClickAction.
 */
using System;
using UnityEngine;

public class ClubCreateBoxEmblemListItemUI : UIBase
{
	[SerializeField]
	private UIToggle toggle_Object;

	[SerializeField]
	private UITexture texture_Item;

	[SerializeField]
	private UISprite sprite_Item;

	[SerializeField]
	private UISprite sprite_Select;

	public System.Action<int> onClickAction;
	public int uID
	{
		get;
		private set;
	}

	public bool Apply(EmblemDesignData data)
	{
		if (data == null)
		{
			return false;
		}
		uID = data.uID;
		if (texture_Item != null)
		{
			UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemIcon(data.rescName), false);
		}
		return true;
	}

	public bool Apply(EmblemBackDesignData data)
	{
		if (data == null)
		{
			return false;
		}
		uID = data.uID;
		if (sprite_Item != null)
		{
			UIUtil.SetSprite(sprite_Item, data.rescName, false);
		}
		return true;
	}

	public bool Apply(EmblemBackColorData data)
	{
		if (data == null)
		{
			return false;
		}
		// The colour record tints both the item sprite and the selection sprite with the same
		// colour.
		uID = data.uID;
		if (sprite_Item != null)
		{
			UIUtil.SetColor(sprite_Item, data.color);
		}
		if (sprite_Select != null)
		{
			UIUtil.SetColor(sprite_Select, data.color);
		}
		return true;
	}

	public bool Apply(EmblemBackSkinData data)
	{
		if (data == null)
		{
			return false;
		}
		uID = data.uID;
		if (texture_Item != null)
		{
			UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemBGSKin(data.rescName), false);
		}
		return true;
	}

	public void SetValue(bool bValue)
	{
		if (sprite_Select != null)
		{
			UIUtil.SetActive(sprite_Select, bValue);
		}
	}

	public void SetTextureColor(bool isActive)
	{
		if (texture_Item != null)
		{
			// When inactive, the tint is an even grey with the same value in every channel.
			UIUtil.SetColor(texture_Item, (Color)(isActive ? CustomColor.Color_07 : new UIColor(0.27450982f, 0.27450982f, 0.27450982f)));
		}
	}

	public void OnClickAction()
	{
		// With no callback assigned, a click does nothing.
		if (onClickAction != null)
		{
			onClickAction(uID);
		}
	}

	public void OnClickSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
	}
}
