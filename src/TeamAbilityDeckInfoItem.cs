/*
 * One entry in the team ability deck list, showing a team ability or an enchant ability with its
 * icon, name and description. The owner calls ApplyTeam or ApplyEnchant. Each fills the labels and
 * the ability unit, stores the info and flags, and chooses which sprites show, whether the equip
 * button or the equipped group shows, and whether the title or description group shows. Clicking
 * the item switches between title and description. Pressing register passes the stored info to
 * onRegisterInfo unless the item is already equipped.
 */
using System;
using UnityEngine;

/** Unit/TeamAbilityDeckInfoItem.prefab */
public class TeamAbilityDeckInfoItem : UIDragScrollView
{
	public Action<TeamAbilityInfo>	onRegisterInfo;

	[SerializeField]
	GameObject						go_TitleGroup;			// 타이틀 그룹
	[SerializeField]
	UILabel							label_Title;			// 타이틀명
	[SerializeField]
	GameObject						go_DescGroup;			// 설명 그룹
	[SerializeField]
	UILabel							label_Desc;				// 설명명
	[SerializeField]
	UIButtonEx						button_Equip;			// 장착하기
	[SerializeField]
	GameObject						go_EquipGroup;			// 장착하기 그룹
	[SerializeField]
	UILabel							label_Equip;
	[SerializeField]
	Unit.TeamAbilityUnitUI			unit_TeamAbility;

	/// <summary>
	/// State from the last ApplyTeam or ApplyEnchant call, read by the click handlers.
	/// </summary>
	TeamAbilityInfo					info;
	bool							isActive;
	bool							isEquip;
	bool							isTitleState;

/// <summary>
/// Method
/// </summary>
	/// <summary>
	/// 데이터 세팅 - Team 적용
	/// </summary>
	public void ApplyTeam (TeamAbilityInfo info, bool isEquip)
	{
		// A null info leaves the item showing whatever it showed before.
		if (info != null)
		{
			if (unit_TeamAbility != null)
			{
				unit_TeamAbility.ApplyTeamData(info.data);
				unit_TeamAbility.ApplyRankData(info.data);
				unit_TeamAbility.abilityInfo.sprite_Icon.transform.localScale = new Vector3(0.8f, 0.8f);
			}
			UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(info.data.desc));
			UIUtil.SetLabel(label_Title, Manage.Utility.GetString(info.data.name));

			isTitleState				= true;
			this.info					= info;
			// In team mode the active flag comes from info.isTeamDeckActive, not from a parameter
			// as in ApplyEnchant.
			this.isActive				= info.isTeamDeckActive;
			this.isEquip				= isEquip;

			ApplyBadge(true, isEquip);
			ApplyGroupUI(isTitleState);
			// ApplyIcon must come after ApplyBadge, because ApplyBadge turns the icon on and
			// ApplyIcon hides it again for an inactive ability.
			ApplyIcon(isActive);
			// The equip button's enabled state follows the active flag.
			UIUtil.SetButtonEnable(button_Equip, isActive, 940257);
			UIUtil.SetLabel(label_Equip, Manage.Utility.GetString(940258));
		}
	}

	/// <summary>
	/// 데이터 세팅 - Enchant 적용
	/// </summary>
	public void ApplyEnchant (TeamAbilityInfo info, bool isActive, bool isEquip)
	{
		if (info != null)
		{
			if (unit_TeamAbility != null)
			{
				unit_TeamAbility.ApplyEnchantData(info.data);
				unit_TeamAbility.ApplyRankData(info.data);
			}

			UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(info.data.desc));
			UIUtil.SetLabel(label_Title, Manage.Utility.GetString(info.data.name));

			isTitleState				= true;
			this.info					= info;
			this.isActive				= isActive;
			this.isEquip				= isEquip;

			// In enchant mode the frame shows and the icon and its background are hidden.
			// ApplyIcon is not called in this mode.
			ApplyBadge(false, isEquip);
			ApplyGroupUI(isTitleState);
			UIUtil.SetButtonEnable(button_Equip, isActive, 940257);
			UIUtil.SetLabel(label_Equip, Manage.Utility.GetString(940258));
		}
	}

	/// <summary>
	/// 뱃지 UI 세팅
	/// </summary>
	void ApplyBadge (bool isTeam, bool isEquip)
	{
		UIUtil.SetActive(unit_TeamAbility.abilityInfo.sprite_Icon, isTeam);
		UIUtil.SetActive(unit_TeamAbility.abilityInfo.sprite_IconBG, isTeam);
		UIUtil.SetActive(unit_TeamAbility.abilityInfo.sprite_Frame, !isTeam);

		// An equipped item shows the equipped group in place of the equip button.
		UIUtil.SetActive(button_Equip, !isEquip);
		UIUtil.SetActive(go_EquipGroup, isEquip);
	}

	/// <summary>
	/// 그룹 전환
	/// </summary>
	void ApplyGroupUI (bool isTitleState)
	{
		// Exactly one of the title and description groups is visible at a time.
		UIUtil.SetActive(go_TitleGroup, isTitleState);
		UIUtil.SetActive(go_DescGroup, !isTitleState);
	}

	/// <summary>
	/// Icon UI 세팅
	/// </summary>
	void ApplyIcon (bool isActive)
	{
		UIUtil.SetActive(unit_TeamAbility.abilityInfo.sprite_Icon, isActive);

		if (!isActive)
		{
			// An inactive ability has its hidden icon and a white background.
			UIUtil.SetColor(unit_TeamAbility.abilityInfo.sprite_IconBG, Color.white);
		}
	}

/// <summary>
/// 버튼 이벤트
/// </summary>
	/// <summary>
	/// 팀 특성 아이템 클릭
	/// </summary>
	public void OnClickItem ()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		isTitleState				= !isTitleState;
		ApplyGroupUI(isTitleState);
	}

	/// <summary>
	/// 팀 특성 적용
	/// </summary>
	public void OnRegisterInfo ()
	{
		// Equipped items never raise the callback.
		if (isEquip)	{	return;		}
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onRegisterInfo != null)
		{
			onRegisterInfo(info);
		}
	}
}
