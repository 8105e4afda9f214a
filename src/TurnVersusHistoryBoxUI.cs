/*
 * Pops up a four-tab match history box showing match info, game situation, pitcher records and
 * batter records. Open activates the UI and passes the data to Apply, which fills every view at
 * once and selects the info tab. The toggle handlers afterwards only switch which already-filled
 * view is visible through Set. Init builds the situation, pitcher and batter views from prefabs
 * under their root objects, and Apply checks each of them for null before use.
 */
using UnityEngine;
using System.Collections.Generic;						// List

/// <summary>
/// RTAT 結果史UI
/// </summary>
public class TurnVersusHistoryBoxUI : UIBase
{
	/// <summary>
	/// Set casts these values to index the toggle array, so their order must match the order of the
	/// toggles.
	/// </summary>
	enum Page
	{
		info,
		record,
		pitcherrecord,
		batterrecord,
	}

	[SerializeField] private UILabel[]			label;
	[SerializeField] private UIToggleEx[]		toggle;
	[SerializeField] TurnVersusMatchInfoUI		uiMatchinfo;
	[SerializeField] GameObject					goRoot_Situation;
	[SerializeField] MatchSituationRecordUI		prefab_Situation;
	[SerializeField] GameObject		goRoot_PitcherRec;
	[SerializeField] MatchPlayerRecordListUI		prefab_PitcherRec;
	[SerializeField] GameObject		goRoot_BatterRec;
	[SerializeField] MatchPlayerRecordListUI		prefab_BatterRec;


	//開く
	public static TurnVersusHistoryBoxUI Open(TeamRecord records, TeamRecord otherRec, Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)
	{
		// When activation yields null, Apply is skipped and the caller receives null.
		TurnVersusHistoryBoxUI ui = MainUI.ActiveUI<TurnVersusHistoryBoxUI>( UI.TurnVersusHistoryBoxUI, new UIResc( "UI/TurnVersus/Prefab/TurnVersusHistoryBox" ), true, false );
		if( ui != null )
		{
			ui.Apply( records, otherRec, gameResult, AwayteamInfo, HometeamInfo, IsGameEnd );
		}
		return ui;
	}


	[SerializeField] private MatchSituationRecordUI			uiSituationRec		{ get; set; }
	[SerializeField] private MatchPlayerRecordListUI		uiPitcherRec		{ get; set; }
	[SerializeField] private MatchPlayerRecordListUI		uiBatterRec			{ get; set; }

	
	public void Start()
	{
		// These fixed lookups need the label array to hold at least four entries.
		UIUtil.SetLabel(label[0], 915038);
		UIUtil.SetLabel(label[1], 911300);
		UIUtil.SetLabel(label[2], 911301);
		UIUtil.SetLabel(label[3], 911302);
	}

	public override void Init()
	{
		base.Init();

		this.uiSituationRec	= MakeUI<MatchSituationRecordUI>( goRoot_Situation, new UIResc( "UI/MatchPlay/Prefab/MatchSituationRecord", prefab_Situation ), true );
		this.uiPitcherRec = MakeUI<MatchPlayerRecordListUI>(goRoot_PitcherRec, new UIResc("UI/MatchPlay/Prefab/MatchPitcherRecord", this.prefab_PitcherRec), true, false);
		this.uiBatterRec = MakeUI<MatchPlayerRecordListUI>(goRoot_BatterRec, new UIResc("UI/MatchPlay/Prefab/MatchBatterRecord", this.prefab_BatterRec), true, false);
	}
	//====================================================
	public override void Clear()
	{
		base.Clear();
	}
	//================================================
	public override bool Shuts()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel, true );
		this.OnClose();
		return true;
	}


	//イニング結果史表示
	public void Apply(TeamRecord teamRec, TeamRecord otherRec, Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo ,bool IsGameEnd)
	{
		// The info tab is selected first, so each new result opens on the match info view whatever
		// tab was showing before.
		this.Set(Page.info);

		//戦況
		if(this.uiSituationRec != null)
		{
			uiSituationRec.Apply( gameResult.gameSituation, teamRec, otherRec, AwayteamInfo.teamName, HometeamInfo.teamName, false );
		}

		if(this.uiMatchinfo != null)
		{
			uiMatchinfo.Apply(gameResult, AwayteamInfo, HometeamInfo, IsGameEnd);
		}

		//投手成績
		if(this.uiPitcherRec != null)
		{
			List<PitcherRecord> records = new List<PitcherRecord>();
			teamRec.GatherPitcherRecord( ref records, false );

			if(records != null)
			{
				// Pitchers are ordered with CompareByPotision, and the list view is re-initialised
				// with Init before each Apply.
				records.Sort(PitcherRecord.CompareByPotision);
				this.uiPitcherRec.Init();
				this.uiPitcherRec.Apply(records);
			}
		}

		//打者成績
		if(this.uiBatterRec != null)
		{
			List<BatterRecord> records = new List<BatterRecord>();
			teamRec.GatherBatterRecord( ref records, false );

			if(records != null)
			{
				// Batters are shown in lineup order through CompareByLineupNo.
				records.Sort(BatterRecord.CompareByLineupNo);
				this.uiBatterRec.Init();
				uiBatterRec.Apply(records);
			}
		}
	}

	//戻る
	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
		// Resetting to the info tab here means the box shows that tab the next time it is opened.
		this.Set(Page.info);
		this.SetActive(false);
	}


	//ページ設定
	private void	Set( Page page )
	{
		// The enum cast picks the matching toggle, which keeps the tab strip in step with the view
		// shown below.
		UIUtil.SetToggleEx( this.toggle[ (int)page ], true, true );

		//いちいちメソッド呼んでオンオフするのは面倒臭いので、とりあえず全オフ
		UIUtil.SetActive(uiMatchinfo, false);
		UIUtil.SetActive(uiSituationRec, false);
		UIUtil.SetActive(uiPitcherRec, false);
		UIUtil.SetActive(uiBatterRec, false);
	
		//ページに応じた描画
		switch( page )
		{
			case Page.info:{	//戦況
				UIUtil.SetActive( uiMatchinfo, true );
				break;
			}case Page.record:{	//今のイニングを描画
				UIUtil.SetActive( this.uiSituationRec, true );
				// Only the situation view redraws its text each time its tab is opened; the other
				// tabs show what Apply last filled in.
				this.uiSituationRec.RefreshTextUI();
				break;
			}
			case Page.pitcherrecord: {
				UIUtil.SetActive(uiPitcherRec, true);
				break;
			}
			case Page.batterrecord: {
				UIUtil.SetActive(uiBatterRec, true);
				break;
			}
		}

	}

	//戦況トグルからコール
	public void OnToggle_MatchInfo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		this.Set( Page.info );
	}

	//戦況トグルからコール
	public void OnToggle_MatchRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		this.Set( Page.record );
	}

	public void OnToggle_PitcherRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		this.Set(Page.pitcherrecord);
	}

	public void OnToggle_BatterRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		this.Set(Page.batterrecord);
	}
};
