/*
 * Final team-creation summary screen. Apply reads the team number, nation and name held by the
 * TeamCreateManager singleton and fills the team info widget. It then picks the league texture,
 * label and color from the team's TeamGroupData. The back and next actions play a sound and call
 * the onback and oncreate delegates the owner assigns. Shuts routes a close request through
 * OnBack.
 */
using System;
using UnityEngine;

public class TeamCreateFinalSceneUI : UIBase
{	
	[SerializeField] private Unit.StringUIs		stringUIs = null;
	[SerializeField] private Unit.TeamInfoUI	teaminfo = null;
	[SerializeField] private UITexture			texture_League = null;
	[SerializeField] private UISprite			sprite_LeagueColor = null;
	[SerializeField] private UILabel			label_League = null;
	[SerializeField] private UILabel			label_Division = null;
	
	public Action			onback;
	public Action			oncreate;
	
	//////////////////////////////////////////////////////////////////////////
	// 변경 불가
	//////////////////////////////////////////////////////////////////////////
	public override void	Init()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 920036);
		Unit.StringUIs.SetLabel(stringUIs, 1, 920037);

		base.Init();
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 방식 변경 가능
	
	public  void Apply()
	{
		teaminfo.SetTeamEmblemFromTeamNO((byte)Singleton<TeamCreateManager>.Inst.teamNo, UnitEnum.TeamEmblem.Emblem_Primart_main);
		
		teaminfo.SetTeamColorFromTeamNO((byte)Singleton<TeamCreateManager>.Inst.teamNo, 0.4f);
		
		teaminfo.SetTeamNameFromTeamNO((byte)Singleton<TeamCreateManager>.Inst.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);

		teaminfo.SetUserNation(Singleton<TeamCreateManager>.Inst.nation);

		teaminfo.SetUserName(Singleton<TeamCreateManager>.Inst.teamName);
		
		// Data is used without a null check, so the manager's team number must exist in
		// TeamGroupTBL.
		TeamGroupData data = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);
		
		// A league value of 1 selects the first texture, label and color 14. Every other value
		// gets the super-league set and color 19.
		if (data.teamLeague == 1)
		{
			UIUtil.SetTexture(texture_League, Manage.Utility.GetTeamEmblemTexture("T_F_LEAGUE"));
			UIUtil.SetLabel(label_League, Manage.Utility.GetString(920001));
			sprite_LeagueColor.color = ContentsColorTBL.GetColor(14);	
		}
		else
		{
			UIUtil.SetTexture(texture_League, Manage.Utility.GetTeamEmblemTexture("T_F_SUPERLEAGUE"));
			UIUtil.SetLabel(label_League, Manage.Utility.GetString(920002));
			sprite_LeagueColor.color = ContentsColorTBL.GetColor(19);	
		}
		
		UIUtil.SetLabel(label_Division, Manage.Utility.GetStringFormat(920079, Manage.Utility.GetDivisionString(data.teamDivision)));
	}
	
	public  override bool Shuts()
	{
		OnBack();
		return true;
	}
	public override void Clear()
	{
		base.Clear();
	}
	
	public void OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Unlike oncreate, onback has no null check here, so it must be assigned before back or
		// close is triggered.
		onback();
	}
	
	public void OnNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (oncreate != null)
		{
			oncreate();	
		}
	}
}
