/*
 * Builds the team ability deck panel for a roster. It has four fixed team slots and one slot for
 * each enchant ability, all taken from a pool of item instances. Apply uses a new Roster numbered
 * Roster.maxRosterNo when given null. It then rebuilds the team slots, fills them from the
 * manager's deck info for the roster number, rebuilds the enchant slots, and finally lays out the
 * table and resets the scroll. Every item's register callback goes to OnRegisterInfo, which
 * forwards it to this panel's onRegisterInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/** Unit/TeamAbilityDeckInfoUI.prefab */
public class TeamAbilityDeckInfoUI : UIBase
{
	public Action<TeamAbilityInfo>	onRegisterInfo;

	[SerializeField]
	Unit.StringUIs					stringUIs;
	[SerializeField]
	UIScrollView					uiScroll;
	[SerializeField]
	UITable							uiTable;
	[SerializeField]
	UIGrid							uiGrid_Team;			// 팀 특성
	[SerializeField]
	UIGrid							uiGrid_Enchant;			// 강화
	
	List<TeamAbilityDeckInfoItem>	lstTeamItemUI		= new List<TeamAbilityDeckInfoItem>();
	List<TeamAbilityDeckInfoItem>	lstEnchantItemUI	= new List<TeamAbilityDeckInfoItem>();

	/// <summary>
	/// Each read asks the manager again, so the enchant loop queries it several times per entry.
	/// </summary>
	List<TeamAbilityInfo>			lstTeamData
	{
		get { return Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfos(TeamAbilityType.Team); }
	}

	List<TeamAbilityInfo>			lstEnchantData
	{
		get { return Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfos(TeamAbilityType.Enchant); }
	}

	public GameObjectPool	goPool		{ get; private set; }

/// <summary>
/// Methods
/// </summary>
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();
		// Init must run before Apply, because the item pool that both grids draw from is created
		// here.
		goPool					= GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Unit/TeamAbilityDeckInfoItem")), 10, 10);
		Unit.StringUIs.SetLabel(stringUIs, 0, 940255);
		Unit.StringUIs.SetLabel(stringUIs, 1, 940256);
	}

	/// <summary>
	/// 팀특성 덱 UI 세팅
	/// </summary>
	public void Apply (Roster roster)
	{
		if (roster == null)
		{
			roster				= new Roster(Roster.maxRosterNo);
		}

		// ApplyTeamUI must come before ApplyTeamInfo, since it creates the four items that
		// ApplyTeamInfo indexes.
		ApplyTeamUI();
		ApplyTeamInfo(roster);
		ApplyEnchantUI(roster);

		uiTable.Reposition();
		uiScroll.ResetPosition();
	}

	/// <summary>
	/// 팀 특성 UI 세팅
	/// </summary>
	void ApplyTeamUI ()
	{
		// Earlier children go back to the pool and the list is cleared, so repeated Apply calls do
		// not pile up items.
		goPool.Remove(uiGrid_Team.gameObject);
		lstTeamItemUI.Clear();
		for (int eLoop = 0; eLoop < 4; ++eLoop)
		{
			GameObject			go	= goPool.AddChild(uiGrid_Team.gameObject);
			// A null from the pool skips that slot, so the list can hold fewer items than slots.
			if (go == null)
			{
				continue;
			}

			TeamAbilityDeckInfoItem
								item	= go.GetComponent<TeamAbilityDeckInfoItem>();

			item.onRegisterInfo		= OnRegisterInfo;

			lstTeamItemUI.Add(item);
		}
		uiGrid_Team.Reposition();
	}

	/// <summary>
	/// 강화 UI 세팅
	/// </summary>
	void ApplyEnchantUI (Roster roster)
	{
		goPool.Remove(uiGrid_Enchant.gameObject);
		lstEnchantItemUI.Clear();
		for (int eLoop = 0; eLoop < lstEnchantData.Count; ++eLoop)
		{
			GameObject			green	= goPool.AddChild(uiGrid_Enchant.gameObject);
			if (green == null)
			{
				continue;
			}

			TeamAbilityDeckInfoItem
								item	= green.GetComponent<TeamAbilityDeckInfoItem>();

			item.onRegisterInfo			= OnRegisterInfo;
			// The active flag comes from the enchant's deck state for this roster number, and the
			// equipped flag comes from whether the roster holds the ability's ID.
			item.ApplyEnchant(lstEnchantData[eLoop], lstEnchantData[eLoop].GetEnchantDeckActive(roster.rosterNo), roster.IsInTeamAbilityIDs(lstEnchantData[eLoop].teamAbilityID));
			lstEnchantItemUI.Add(item);
		}
		uiGrid_Enchant.Reposition();
	}

	/// <summary>
	/// Team UI 세팅
	/// </summary>
	void ApplyTeamInfo (Roster roster)
	{
		// Slot i gets deck info i, and it is marked equipped when the roster's team ability IDs
		// include that info's ID. This needs at least four infos and four items.
		List<TeamAbilityInfo>	lstInfo	= Singleton<TeamAbilityManager>.Inst.GetTeamAbilityDeckInfo(roster.rosterNo);

		lstTeamItemUI[0].ApplyTeam(lstInfo[0], roster.IsInTeamAbilityIDs(lstInfo[0].teamAbilityID));
		lstTeamItemUI[1].ApplyTeam(lstInfo[1], roster.IsInTeamAbilityIDs(lstInfo[1].teamAbilityID));
		lstTeamItemUI[2].ApplyTeam(lstInfo[2], roster.IsInTeamAbilityIDs(lstInfo[2].teamAbilityID));
		lstTeamItemUI[3].ApplyTeam(lstInfo[3], roster.IsInTeamAbilityIDs(lstInfo[3].teamAbilityID));
	}

/// <summary>
/// Update
/// </summary>
	/// <summary>
	/// 팀 특성 적용
	/// </summary>
	public void OnRegisterInfo (TeamAbilityInfo info)
	{
		if (onRegisterInfo != null)
		{
			onRegisterInfo(info);
		}
	}
}
