/*
 * Runs the club-creation step where the user picks an emblem back skin. OnEnter reads the current
 * skin from the shared SetInfo, sets up the shared frame and rebuilds the skin list. Clicks on
 * list items come back through OnAction, which records the pick in backSkinID and re-tints the
 * items. The pick reaches SetInfo only when Adjust is called; OnExit does nothing.
 */
using System;
using UnityEngine;

public class ClubCreateBoxBackSkinUI : UIBase, ClubCreateBoxUI.IState
{
	public Unit.StringUIs unit_Strings;

	public Unit.ScrollViewUI unit_SkinList;

	public byte backSkinID = 1;
	public System.Action<int> onAction
	{
		get;
		set;
	}

	public override void Init()
	{
		base.Init();
		ApplyString();
	}

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// A skinID of 0 is treated as unset and falls back to 1; for example, 0 gives 1 and 4
		// stays 4.
		backSkinID = ((setInfo.clubBase.emblem.skinID > 0) ? setInfo.clubBase.emblem.skinID : ((byte)1));
		ApplyBox(ref boxUI);
		ApplySkinList(backSkinID);
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// This is the only place the chosen skin is written back, because OnAction changes only
		// the local field.
		setInfo.clubBase.emblem.skinID = backSkinID;
	}

	private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI == null)
		{
			return;
		}
		boxUI.SetTitle(970039);
		boxUI.SetOKButtonName(970035);
		boxUI.SetCancelButtonName(900082);
		boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
	}

	private void ApplyString()
	{
		if (unit_Strings == null)
		{
			return;
		}
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970040);
	}

	private void ApplySkinList(int uID)
	{
		if (unit_SkinList == null)
		{
			return;
		}
		// Clearing first keeps repeated OnEnter calls from stacking duplicate items.
		unit_SkinList.RemoveAll();
		for (int i = 0; i < Singleton<ClubEmblemBackSkinTBL>.Inst.length; i++)
		{
			// Table keys are read 1-based, so a length of 3 asks for keys 1, 2 and 3; missing
			// entries are skipped.
			EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData(i + 1);
			if (data == null)
			{
				continue;
			}
			ClubCreateBoxEmblemListItemUI clubCreateBoxEmblemListItemUI = unit_SkinList.AddItem<ClubCreateBoxEmblemListItemUI>();
			if (clubCreateBoxEmblemListItemUI == null)
			{
				continue;
			}
			clubCreateBoxEmblemListItemUI.Apply(data);
			clubCreateBoxEmblemListItemUI.onClickAction = OnAction;
			// Only the item whose uID matches the starting skin is marked selected and tinted
			// active.
			clubCreateBoxEmblemListItemUI.SetValue(data.uID == uID);
			clubCreateBoxEmblemListItemUI.SetTextureColor(data.uID == uID);
		}
	}

	public void OnAction(int uID)
	{
		// The cast keeps only the low 8 bits of uID, matching the byte field.
		backSkinID = (byte)uID;
		// Walks the grid's child transforms, skipping any without the item component, and gives
		// the active tint only to the matching uID.
		Transform grid = unit_SkinList.grid.transform;
		for (int i = 0; i < grid.childCount; i++)
		{
			ClubCreateBoxEmblemListItemUI clubCreateBoxEmblemListItemUI = grid.GetChild(i).GetComponent<ClubCreateBoxEmblemListItemUI>();
			if (clubCreateBoxEmblemListItemUI != null)
			{
				clubCreateBoxEmblemListItemUI.SetTextureColor(clubCreateBoxEmblemListItemUI.uID == uID);
			}
		}
	}
}
