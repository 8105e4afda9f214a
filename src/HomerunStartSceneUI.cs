using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start screen of homerun mode: the week and ticket info, the batters to pick by tap, the
/// picked batter and buffs, and the start button.
/// </summary>
public class HomerunStartSceneUI : UIBase
{
	[SerializeField]
	HomerunBaseInfoUI	uiBaseInfo;
	[SerializeField]
	PlayerInvenListUI	uiBatterList;
	[SerializeField]
	UILabel				label_BatterName;
	[SerializeField]
	UILabel[]			label_Buffs;

	public dgOnUIEvent			onClickStart;
	public dgOnUIEventArg1		onSelectBatter;
	public dgOnUIEventArg1		onSelectBuff;

	public override void Init()
	{
		base.Init();

		if (uiBaseInfo != null)
			uiBaseInfo.Init();
		uiBatterList.Init(gameObject);
	}

	public override void Clear()
	{
		uiBatterList.Clear();
		base.Clear();
	}

	/// <summary>
	/// The batters listed are those the scene offers; a tap on one picks him, and the picked one
	/// is marked.
	/// </summary>
	public void Apply(HomerunManager hMgr, List<PlayerBase> batters)
	{
		if (uiBaseInfo != null)
			uiBaseInfo.ApplyBaseInfo(hMgr);

		Homerun.GameSetInfo info = hMgr.GetGameSetInfo();
		uiBatterList.Apply(batters, OnClickSelectBatter);
		uiBatterList.SetSelected(info.selectBatterUniqueID, true);
		PlayerBase batter = Manage.Utility.FindPlayerCard(info.selectBatterUniqueID);
		UIUtil.SetLabel(label_BatterName, batter != null ? batter.name : string.Empty);

		for (int i = 0; label_Buffs != null && i < label_Buffs.Length; i++)
			UIUtil.SetActive(label_Buffs[i], info.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)i));
	}

	public void UpdateTicketInfo(HomerunManager hMgr)
	{
		if (uiBaseInfo != null)
			uiBaseInfo.ApplyBaseInfo(hMgr);
	}

	public void OnClickStart()
	{
		if (onClickStart != null)
			onClickStart();
	}

	public void OnClickSelectBatter(int uniqueID)
	{
		if (onSelectBatter != null)
			onSelectBatter(uniqueID);
	}

	public void OnClickBuff(int buffType)
	{
		if (onSelectBuff != null)
			onSelectBuff(buffType);
	}
}
