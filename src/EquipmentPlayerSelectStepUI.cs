using System;
using UnityEngine;

/// <summary>
/// The player select step of the player equipment panel: a tapped card becomes the selected player,
/// shown with its gear slots, and the equip button moves on to the equipment select step.
/// </summary>
public class EquipmentPlayerSelectStepUI : UIBase, IState
{
	public Action<PlayerBase> onSelectPlayer;								// 선수 선택
	public Action<PlayerEquipManage.StepType> onChangeStep;					// 스텝 변경

	public EquipmentPlayerSelectPlayerInfoUI uiPlayerInfo;					// 플레이어 정보

	public override void Init()
	{
		base.Init();
		if (uiPlayerInfo != null)
			uiPlayerInfo.Init();
	}

	/// <summary>
	/// The player panel shows only once a player is selected.
	/// </summary>
	public void Apply(PlayerEquipManage.SetInfo setInfo)
	{
		UIUtil.SetActive(uiPlayerInfo, setInfo.isSelPlayer);
		if (setInfo.isSelPlayer && uiPlayerInfo != null)
			uiPlayerInfo.Apply(setInfo);
	}

	// 선수 카드 선택
	public void OnClickPlayer(int uniqueID)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onSelectPlayer != null)
			onSelectPlayer(Manage.Utility.FindPlayerCard(uniqueID));
	}

	// 장비 장착 스텝으로
	public void OnClickChangeStep()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onChangeStep != null)
			onChangeStep(PlayerEquipManage.StepType.EquipSelect);
	}

	public void Enter()
	{
		SetActive(true);
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}
}
