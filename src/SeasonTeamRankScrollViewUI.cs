using System.Collections.Generic;
using UnityEngine;
using Manage;
using Utility = Manage.Utility;
using Unit;

/// <summary>
/// Standings list with a league title header. The header columns differ between SYVIZO and CYVERA modes.
/// </summary>
public class SeasonTeamRankScrollViewUI : UIBase
{
	[SerializeField]
	private ScrollViewUI	uiTeamRankList;
	[SerializeField]
	private UITexture		texture_LeagueEmblem;				// 리그 엠블렘
	[SerializeField]
	private UISprite		sprite_LeagueCover;					// 리그 컬러
	[SerializeField]
	private UILabel			label_LeagueName;					// 리그 이름
	[SerializeField]
	private UILabel[]		label_RankInfo = new UILabel[7];	// 상단 팀 정보 스트링

	private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
	/**********************************************************************
	 * Init & Clear
	 **********************************************************************/
	public override void Init()
	{
		base.Init();

		uiTeamRankList.MakeGameObjectPool(5, 5);		// 팀 랭킹

		SetDefaultUI();
	}

	public override void Clear()
	{
		uiTeamRankList.RemoveAll();

		base.Clear();
	}

	/**
	 * 기본 UI 설정
	 */
	private void SetDefaultUI()
	{
		// label_RankInfo
		UIUtil.SetLabel(label_RankInfo[0], 900151, null);
		UIUtil.SetLabel(label_RankInfo[1], 900152, null);
		UIUtil.SetLabel(label_RankInfo[2], 900153, null);
		UIUtil.SetLabel(label_RankInfo[3], 900154, null);
		// SYVIZO
		if (Config.isCYVERA == false)
		{
			// SYVIZO mode fills seven headers (indices 0–6) and CYVERA mode only six, so label_RankInfo
			// needs at least seven entries. In CYVERA mode the seventh keeps its prefab text.
			UIUtil.SetLabel(label_RankInfo[4], 900155, null);			// 순위변동
			UIUtil.SetLabel(label_RankInfo[5], 900156, null);			// 승률
			UIUtil.SetLabel(label_RankInfo[6], 900157, null);			// GB
		}
		else
		{
			UIUtil.SetLabel(label_RankInfo[4], 900156, null);			// 승률
			UIUtil.SetLabel(label_RankInfo[5], 900157, null);			// GB
		}

	}
	/******************************************************************
	 * Set Data
	 ******************************************************************/
	/**
	 * 팀 랭킹 정보
	 */
	public void Apply(Season.TeamRanking ranking)
	{
		if (uiTeamRankList == null)
		{
			return;
		}

		SetTitleInfo();

		// Clear first so a repeated Apply does not add rows after the previous ranking's rows.
		uiTeamRankList.RemoveAll();

        List<Season.TeamRankInfo> teamRankInfoList = ranking.teamRanks;
        for (int i = 0; i < teamRankInfoList.Count; ++i)
        {
			SeasonTeamRankListItem listItem = uiTeamRankList.AddItem<SeasonTeamRankListItem>();
			if (listItem != null)
			{
                listItem.Apply(teamRankInfoList[i]);
			}
        }

        uiTeamRankList.Reposition();

		// Grid is laid out before resetting the scroll. Scrolling is turned off when there are
		// five rows or fewer.
		uiTeamRankList.ResetPosition();
		uiTeamRankList.scrollView.enabled = (uiTeamRankList.grid.transform.childCount > 5);
	}

    private void SetTitleInfo()
	{
		string leagueName = string.Empty;
		
		if (Config.isCYVERA)
		{
			// A division other than 1–3 leaves the string ID at 0.
			int nameStrID = 0;				// 소속 디비전 StringID
			int teamDivision = seasonMgr.userTeam.division;
			Color leagueColor;
			if (teamDivision == 1)
			{
				nameStrID = 900404;
			}
			else if (teamDivision == 2)
			{
				nameStrID = 900405;
			}
			else if (teamDivision == 3)
			{
				nameStrID = 900406;
			}

			// League 1 gets this title and colour. Any other value takes the else branch, matching
			// the emblem choice in SetLeagueEmblem.
			if (seasonMgr.userTeamLeague == 1)
			{
				leagueName = string.Format(SeasonGlobalTBL.LeagueRankingTitleInfo, Utility.GetString(900424), Utility.GetString(nameStrID));
				leagueColor = CustomColor.Color_14;
				leagueColor.a = 0.5f;
			}
			else
			{
				leagueName = string.Format(SeasonGlobalTBL.LeagueRankingTitleInfo, Utility.GetString(900425), Utility.GetString(nameStrID));
				leagueColor = CustomColor.Color_19;
				leagueColor.a = 0.5f;
			}

			UIUtil.SetColor(sprite_LeagueCover, leagueColor);

            SetLeagueEmblem(seasonMgr.userTeamLeague);
		}
		else
		{
			// In SYVIZO mode only the title is set; the cover colour and emblem are left as they are.
			leagueName = Utility.GetString(911122);
		}

		UIUtil.SetLabel(label_LeagueName, leagueName, null);
	}
	/**
	 * 리그 엠블렘 설정
	 */
	private void SetLeagueEmblem(int leagueType)
	{
		string leagueEmblemName;
		if (leagueType == 1)
		{
			leagueEmblemName = SeasonGlobalTBL.AL_EMBLEM_NAME;
		}
		else
		{
			leagueEmblemName = SeasonGlobalTBL.NL_EMBLEM_NAME;
		}
		
		UIUtil.SetTexture(texture_LeagueEmblem, Utility.GetTeamEmblemTexture(leagueEmblemName));
	}

}
