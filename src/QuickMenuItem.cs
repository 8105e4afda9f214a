/*
 * A menu entry that acts as a Main header, a Sub entry or a Quick entry, and styles itself from a
 * CommonQuickMenuData by that type. Apply sets up the item on first use, stores the data and
 * resolves the type before any styling. Clicking a Main item raises onUpdate with its data, or
 * null if it is open. SetSelect expands the item whose data matches and collapses the others,
 * scaling the child table with tweenScale. Sub and Quick clicks pass the data's link values to
 * onClickItem, and children added through AddItem are parented into uiTable and refreshed
 * recursively.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuickMenuItem : UIBase
{
	public enum type
	{
		Main,
		Sub,
		Quick,
		Max
	}

	[SerializeField]
	private UISprite sprite_BackGround;

	[SerializeField]
	private UISprite sprite_Select;

	[SerializeField]
	private UISprite sprite_Line;

	[SerializeField]
	private UISprite sprite_Arrow;

	[SerializeField]
	private UISprite sprite_Icon;

	[SerializeField]
	private UILabel label_Title;

	[SerializeField]
	private UITable uiTable;

	[SerializeField]
	private TweenScale tweenScale;

	public Action<int, int> onClickItem;

	public Action onClickMenuSelectSound;

	public Action onClickOKSound;

	/// <summary>
	/// Receives this item's data when a Main item asks to open and null when it asks to close;
	/// raising it does not change isOpen.
	/// </summary>
	public Action<CommonQuickMenuData> onUpdate;

	/// <summary>
	/// Raised when tweenScale finishes, through onFinishedTween, which Init registers.
	/// </summary>
	public Action onFinished;

	private EventDelegate onFinishedTween;

	private List<QuickMenuItem> lstItem;

	private bool isInit;

	/// <summary>
	/// Copied into tweenScale only in Init, so later changes do not reach the tween.
	/// </summary>
	public float duration = 5f;

	public CommonQuickMenuData data
	{
		get;
		private set;
	}

	public type itemType
	{
		get;
		private set;
	}

	public bool isOpen
	{
		get;
		private set;
	}

	/// <summary>
	/// If tweenScale is not assigned, it is fetched from uiTable, so uiTable must then be set; an
	/// existing lstItem is kept.
	/// </summary>
	public override void Init()
	{
		if (lstItem == null)
		{
			lstItem = new List<QuickMenuItem>();
		}
		onFinishedTween = new EventDelegate(OnFinished);
		if (tweenScale == null)
		{
			tweenScale = uiTable.GetComponent<TweenScale>();
		}
		tweenScale.duration = duration;
		tweenScale.AddOnFinished(onFinishedTween);
		isOpen = false;
		isInit = true;
	}

	/// <summary>
	/// A quickType other than Max overrides data.type; for example, data with type Sub applied with
	/// QuickType.Main is styled as Main. SetType runs first because every styling step branches on
	/// itemType, and data must not be null.
	/// </summary>
	public void Apply(CommonQuickMenuData data, QuickType quickType = QuickType.Max)
	{
		if (!isInit)
		{
			Init();
		}
		this.data = data;
		SetType((quickType != QuickType.Max) ? quickType : data.type);
		SetBG();
		SetSelectBG();
		SetArrow();
		SetIconSprite(data.sprite_Name);
		SetLabel(data.stringID);
		if (itemType == type.Sub)
		{
			UIUtil.SetActive(sprite_Line, false);
		}
	}

	/// <summary>
	/// Any QuickType other than Main, Quick or Sub leaves itemType as it was, which is Main on a
	/// new item.
	/// </summary>
	private void SetType(QuickType type)
	{
		if (type != QuickType.Main)
		{
			if (type != QuickType.Quick)
			{
				if (type == QuickType.Sub)
				{
					itemType = QuickMenuItem.type.Sub;
				}
			}
			else
			{
				itemType = QuickMenuItem.type.Quick;
			}
		}
		else
		{
			itemType = QuickMenuItem.type.Main;
		}
	}

	private void SetBG()
	{
		if (sprite_BackGround != null)
		{
			Color color;
			// Sub items get a fixed colour; Main and Quick take colour 7 from ContentsColorTBL.
			if (itemType != type.Sub)
			{
				color = ContentsColorTBL.GetColor(7);
			}
			else
			{
				color = new Color(0.2784314f, 0.29803923f, 0.32941177f);
			}
			Color color2 = color;
			UIUtil.SetColor(sprite_BackGround, color2);
		}
	}

	private void SetSelectBG()
	{
		if (sprite_Select != null)
		{
			// The highlight starts hidden and is shown by a click or by SetSelect.
			UIUtil.SetActive(sprite_Select, false);
			Color color;
			if (itemType != type.Sub)
			{
				color = new Color(0f, 0.44313726f, 0.73333335f);
			}
			else
			{
				color = new Color(0.44705883f, 0.4745098f, 0.5254902f);
			}
			Color color2 = color;
			UIUtil.SetColor(sprite_Select, color2);
		}
	}

	private void SetArrow()
	{
		if (sprite_Arrow == null || data == null)
		{
			return;
		}
		// Only Main items show the arrow; when open it is flipped vertically by a y scale of -1.
		if (itemType != type.Main)
		{
			UIUtil.SetActive(sprite_Arrow, false);
			return;
		}
		if (isOpen)
		{
			UIUtil.SetColor(sprite_Arrow, ContentsColorTBL.GetColor(7));
			sprite_Arrow.transform.localScale = new Vector3(1f, -1f, 1f);
		}
		else
		{
			UIUtil.SetColor(sprite_Arrow, new Color(0.18039216f, 0.22352941f, 0.2784314f));
			sprite_Arrow.transform.localScale = Vector3.one;
		}
	}

	private void SetIconSprite(string spriteName)
	{
		// Sub items never show an icon, and a sprite name equal to the table's NONE entry also
		// maps to SPRITE_NONE.
		if (itemType == type.Sub)
		{
			UIUtil.SetSprite(sprite_Icon, ResStringTable.Get(0).SPRITE_NONE, true);
			return;
		}
		if (spriteName == ResStringTable.Get(0).NONE)
		{
			UIUtil.SetSprite(sprite_Icon, ResStringTable.Get(0).SPRITE_NONE, true);
			return;
		}
		UIUtil.SetSprite(sprite_Icon, spriteName, true);
	}

	private void SetIcon(Color color)
	{
		if (sprite_Icon != null)
		{
			UIUtil.SetColor(sprite_Icon, color);
		}
	}

	private void SetLabel(int stringID)
	{
		Color white = Color.white;
		switch (itemType)
		{
		case type.Main:
			white = new Color(0.18039216f, 0.22352941f, 0.2784314f);
			break;
		case type.Quick:
			white = ContentsColorTBL.GetColor(7);
			break;
		case type.Sub:
			white = ContentsColorTBL.GetColor(7);
			break;
		}
		SetLabel(stringID, white);
	}

	private void SetLabel(int stringID, Color color)
	{
		if (label_Title != null)
		{
			UIUtil.SetLabel(label_Title, stringID, color);
		}
	}

	public void SetLabel(string string_Title)
	{
		if (label_Title != null)
		{
			UIUtil.SetLabel(label_Title, string_Title, null);
		}
	}

	/// <summary>
	/// lstItem exists only after Init or Apply, so one of them must run first; the table is
	/// repositioned and then Refresh collapses this item and every child.
	/// </summary>
	public void AddItem(QuickMenuItem item)
	{
		if (uiTable != null && item != null)
		{
			GameObjectUtil.AttachObject(uiTable.gameObject, item.gameObject);
			lstItem.Add(item);
			uiTable.repositionNow = true;
			uiTable.Reposition();
			Refresh();
		}
	}

	/// <summary>
	/// Sampling the tween at 0 collapses the child table at once, and data must be set before this
	/// runs.
	/// </summary>
	public void Refresh()
	{
		isOpen = false;
		tweenScale.Sample(0f, true);
		UIUtil.SetActive(sprite_Select, false);
		SetLabel(data.stringID);
		foreach (QuickMenuItem current in lstItem)
		{
			current.Refresh();
		}
	}

	public void OnClickItem()
	{
		if (data == null)
		{
			return;
		}
		type itemType = this.itemType;
		if (itemType == type.Main)
		{
			if (onClickMenuSelectSound != null)
			{
				onClickMenuSelectSound();
			}
			if (isOpen)
			{
				CloseMenu();
			}
			else
			{
				OpenMenu();
			}
		}
		else if (itemType == type.Sub)
		{
			if (onClickItem != null)
			{
				if (onClickOKSound != null)
				{
					onClickOKSound();
				}
				onClickItem(data.link_Type, data.link_Sub_Type);
				UIUtil.SetActive(sprite_Select, true);
			}
		}
		else if (itemType == type.Quick)
		{
			// The menu is closed through onUpdate with null before the link is reported.
			CloseMenu();
			if (onClickItem != null)
			{
				if (onClickOKSound != null)
				{
					onClickOKSound();
				}
				onClickItem(data.link_Type, data.link_Sub_Type);
				UIUtil.SetActive(sprite_Select, true);
			}
		}
	}

	private void OpenMenu()
	{
		// The loop returns on its first pass, so it acts as a single null check.
		while (onUpdate != null)
		{
			onUpdate(data);
			return;
		}
	}

	private void CloseMenu()
	{
		while (onUpdate != null)
		{
			onUpdate(null);
			return;
		}
	}

	private void OnFinished()
	{
		while (onFinished != null)
		{
			onFinished();
			return;
		}
	}

	/// <summary>
	/// Matches data by reference. Sampling at 0 right after PlayForward restarts the expansion from
	/// fully collapsed. SetArrow runs last so the arrow reflects the new isOpen.
	/// </summary>
	public void SetSelect(CommonQuickMenuData data)
	{
		if (this.data == data)
		{
			SetLabel(this.data.stringID, Color.white);
			SetIcon(Color.white);
			if (sprite_Select != null)
			{
				UIUtil.SetActive(sprite_Select, true);
			}
			if (sprite_Line != null)
			{
				UIUtil.SetActive(sprite_Line, true);
			}
			if (!isOpen)
			{
				tweenScale.PlayForward();
				tweenScale.Sample(0f, false);
				isOpen = true;
			}
			SetArrow();
			return;
		}
		SetLabel(this.data.stringID, new Color(0.18039216f, 0.22352941f, 0.2784314f));
		SetIcon(new Color(0.18039216f, 0.22352941f, 0.2784314f));
		if (sprite_Select != null)
		{
			UIUtil.SetActive(sprite_Select, false);
		}
		if (sprite_Line != null)
		{
			UIUtil.SetActive(sprite_Line, false);
		}
		if (isOpen)
		{
			tweenScale.PlayReverse();
			isOpen = false;
		}
		SetArrow();
	}
}
