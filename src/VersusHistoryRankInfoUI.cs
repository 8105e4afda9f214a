/*
 * Fills one entry of a versus-history ranking panel: for a given Versus.eRankKind it sets the
 * heading and record captions, the player's rank (or class icon) with a record value, and the
 * reward item slots. Init must run first, because Initialize writes the fixed captions and gives
 * each non-null item slot its item resource. Apply then runs the title, value and reward steps in
 * that order. The reward step keeps whatever show/hide state of the reward and no-reward objects
 * SetRankValue left behind, except for UserClass, which sets that state itself.
 */
using UnityEngine;
/// <summary>
/// Class:VersusHistoryRankInfoUI
/// </summary>
public class VersusHistoryRankInfoUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs stringUIs;
	[SerializeField]
	private GameObject goNoneReward;
	[SerializeField]
	private GameObject goReward;
	[SerializeField]
	private UILabel label_RankTitle;
	[SerializeField]
	private UILabel label_RankValue;
	[SerializeField]
	private UILabel label_RankValueSmall;
	[SerializeField]
	private UILabel label_RecordTitle;
	[SerializeField]
	private UILabel label_RecordValue;
	[SerializeField]
	private RankGradeIconUI uiRankGradeIcon;
	[SerializeField]
	private UIGrid grid_Item;
	/// <summary>
	/// The reward methods read slots 0 to 3 by index: 0 holds the rank icon, 1 the gold reward, and
	/// 2 and 3 the two reward items. The array therefore needs at least four non-null entries.
	/// </summary>
	[SerializeField]
	private HistoryRankInfoItemUI[] uiItemSlot;
	/// <summary>
	/// Init
	/// </summary>
	public override void Init()
	{
		base.Init();
		Initialize();
	}
	/// <summary>
	/// Clear
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}
	/// <summary>
	/// Writes the five fixed captions into stringUIs slots 0 to 4. Slot 0 can later be replaced by
	/// SetNotEnoughRewardRank, and only this method sets it back. Null item slots are skipped here.
	/// </summary>
	private bool Initialize()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 912088);
		Unit.StringUIs.SetLabel(stringUIs, 1, 954018);
		Unit.StringUIs.SetLabel(stringUIs, 2, 954018);
		Unit.StringUIs.SetLabel(stringUIs, 3, 912232);
		Unit.StringUIs.SetLabel(stringUIs, 4, 912233);
		for (int i = 0; i < uiItemSlot.Length; i++)
		{
			if (uiItemSlot[i] != null)
			{
				uiItemSlot[i].Init(new UIResc((UIBase)AppResc.uiItemUnit64R));
			}
		}
		return true;
	}
	/// <summary>
	/// 情報をアプライ
	/// </summary>
	/// <param name="kind">対象種別</param>
	/// <param name="info">対象種別の情報</param>
	public void Apply(Versus.eRankKind kind, VersusInfo info)
	{
		SetInfoTitle(kind);
		SetInfoValue(kind, info);
		SetInfoReward(kind, info);
	}
	/// <summary>
	/// 種別設定
	/// </summary>
	/// <param name="kind">種別</param>
	private void SetInfoTitle(Versus.eRankKind kind)
	{
		switch (kind)
		{
		case Versus.eRankKind.HomeRun:
			SetTitle(954017, 912096);
			break;
		case Versus.eRankKind.StrikeOut:
			SetTitle(954017, 912087);
			break;
		case Versus.eRankKind.MaxSuccessive:
			SetTitle(954017, 900161);
			break;
		case Versus.eRankKind.UserRank:
			SetTitle(954017, 900163);
			break;
		case Versus.eRankKind.UserClass:
			SetTitle(912095, 900163);
			break;
		}
	}
	/// <summary>
	/// 種別設定
	/// </summary>
	/// <param name="rankID">見出しid</param>
	/// <param name="recordID">戦績のid</param>
	private void SetTitle(int rankID, int recordID)
	{
		UIUtil.SetLabel(label_RankTitle, rankID, null);
		UIUtil.SetLabel(label_RecordTitle, recordID, null);
	}
	/// <summary>
	/// 値を設定
	/// </summary>
	/// <param name="kind">種別</param>
	/// <param name="info">対象種別の情報</param>
	private void SetInfoValue(Versus.eRankKind kind, VersusInfo info)
	{
		uiRankGradeIcon.SetActive(false);
		// HomeRun and StrikeOut counts are shown only when at least one match was played and user
		// records exist. Otherwise 0 is passed, which SetRecordValue shows as its non-positive
		// text.
		bool hasRecord = 0 < info.matchTotalCount && null != info.userRecords;
		switch (kind)
		{
		case Versus.eRankKind.HomeRun:
			SetRankValue(info.rateInfo.currRankHomerun);
			if (hasRecord)
			{
				SetRecordValue(info.rateInfo.nBatterHomerunCount);
			}
			else
			{
				SetRecordValue(0L);
			}
			break;
		case Versus.eRankKind.StrikeOut:
			SetRankValue(info.rateInfo.currRankStrikeOut);
			if (hasRecord)
			{
				SetRecordValue(info.rateInfo.nPitcherStrikeOutCount);
			}
			else
			{
				SetRecordValue(0L);
			}
			break;
		case Versus.eRankKind.MaxSuccessive:
			SetRankValue(info.rateInfo.currRankSuccessive);
			SetRecordValue(info.rateInfo.nMaxSuccessiveCount);
			break;
		case Versus.eRankKind.UserRank:
			SetRankValue(info.rateInfo.currRankUser);
			SetRecordValue(info.rateInfo.currSeasonCurrPoint);
			break;
		case Versus.eRankKind.UserClass:
			// Class entries show a grade icon instead of a numeric rank, so both rank labels are
			// hidden. Reward area visibility is left to SetRewardForClass.
			SetClassInfo(info);
			SetRecordValue(info.rateInfo.currSeasonCurrPoint);
			break;
		}
	}
	/// <summary>
	/// ランク値の設定
	/// </summary>
	/// <param name="value">値</param>
	private void SetRankValue(int value)
	{
		// Rewards start visible, and only a non-positive rank hides them. For example, 42 goes to
		// the large label formatted by GetMoneyText, and 150000 goes to the small label. A value
		// of 0 or -1 hides the rewards and shows text 912086 in the small label.
		SetActiveReward(true);
		if (100000 > value)
		{
			if (value <= 0)
			{
				SetActiveReward(false);
				SetActiveRankLabel(false);
				UIUtil.SetLabel(label_RankValueSmall, 912086, null);
			}
			else
			{
				SetActiveRankLabel(true);
				UIUtil.SetLabel(label_RankValue, Manage.Utility.GetMoneyText(value), CustomColor.Color_20);
			}
		}
		else
		{
			SetActiveRankLabel(false);
			UIUtil.SetLabel(label_RankValueSmall, Manage.Utility.GetMoneyText(value), CustomColor.Color_20);
		}
	}
	/// <summary>
	/// 記録値の設定
	/// </summary>
	/// <param name="value">値</param>
	private void SetRecordValue(long value)
	{
		// Zero or negative values show the Module1.kh text instead of a formatted number.
		if (value <= 0)
		{
			UIUtil.SetLabel(label_RecordValue, Module1.kh<string>(3541404818u), null);
		}
		else
		{
			UIUtil.SetLabel(label_RecordValue, Manage.Utility.GetMoneyText(value), null);
		}
	}
	/// <summary>
	/// Exactly one of the two rank labels is visible at any time.
	/// </summary>
	private void SetActiveRankLabel(bool isActive)
	{
		UIUtil.SetActive(label_RankValue, isActive);
		UIUtil.SetActive(label_RankValueSmall, !isActive);
	}
	private void SetClassInfo(VersusInfo info)
	{
		UIUtil.SetActive(label_RankValue, false);
		UIUtil.SetActive(label_RankValueSmall, false);
		// The class grade is looked up from the season point total for the match mode, and nowRank
		// is passed to the icon alongside it.
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(info.modeType, info.rateInfo.currSeasonCurrPoint);
		uiRankGradeIcon.Apply(data, info.nowRank);
	}
	/// <summary>
	/// 報酬の適用
	/// </summary>
	/// <param name="kind">対象の種別</param>
	/// <param name="info">対象の種別などを入れた情報</param>
	private void SetInfoReward(Versus.eRankKind kind, VersusInfo info)
	{
		// A negative ranking skips the whole reward step, leaving the reward objects as the value
		// step set them. For UserClass the ranking is the season point total, matched against
		// class data rather than the weekly table.
		int rankingByRankKind = GetRankingByRankKind(kind, info);
		if (rankingByRankKind < 0)
		{
			return;
		}
		if (kind == Versus.eRankKind.UserClass)
		{
			VersusNewResultRewardData classData = Versus.Utility.GetDataByRankClass(info.modeType, kind, rankingByRankKind);
			if (classData != null)
			{
				SetRewardForClass(classData);
			}
			else
			{
				SetNotEnoughRewardRank();
			}
		}
		else
		{
			VersusNewResultRewardData weeklyData = VersusNewWeeklyResultRewardTBL.GetData(info.modeType, kind, rankingByRankKind);
			if (weeklyData == null)
			{
				SetNotEnoughRewardRank();
			}
			else
			{
				SetReward(weeklyData);
			}
		}
	}
	/// <summary>
	/// 報酬をセットする
	/// </summary>
	/// <param name="data">報酬の情報</param>
	private void SetReward(VersusNewResultRewardData data)
	{
		// The rank icon is shown only when its text differs from the same Module1.kh string that
		// SetRecordValue uses; otherwise slot 0 is hidden. This method does not change reward area
		// visibility.
		if (data != null && !data.rankIcon.Equals(Module1.kh<string>(3541404818u)))
		{
			UIUtil.SetActive((MonoBehaviour)uiItemSlot[0], true);
			uiItemSlot[0].ApplyRank(data.rankIcon);
		}
		else
		{
			UIUtil.SetActive((MonoBehaviour)uiItemSlot[0], false);
		}
		int goldAetherID = Manage.App.Utility.GetDefaultGoldItemID();
		uiItemSlot[1].ApplyReward(goldAetherID, (int)data.rewardMoney, false);
		uiItemSlot[2].ApplyReward(data.rewardItemId1, data.rewardItemValue1, false);
		uiItemSlot[3].ApplyReward(data.rewardItemId2, data.rewardItemValue2, false);
		// Re-lays out the grid after slot 0 may have been shown or hidden.
		grid_Item.Reposition();
	}
	/// <summary>
	/// ランキング報酬をセットする
	/// </summary>
	/// <param name="data">報酬データ</param>
	private void SetRewardForClass(VersusNewResultRewardData data)
	{
		int goldAetherID = 0;
		// Turns the reward area on here because the UserClass path never calls SetRankValue. Slot
		// 0 is always hidden on this path.
		SetActiveReward(true);
		UIUtil.SetActive((MonoBehaviour)uiItemSlot[0], false);
		goldAetherID = Manage.App.Utility.GetDefaultGoldItemID();
		uiItemSlot[1].ApplyReward(goldAetherID, (int)data.rewardMoney, false);
		uiItemSlot[2].ApplyReward(data.rewardItemId1, data.rewardItemValue1, false);
		uiItemSlot[3].ApplyReward(data.rewardItemId2, data.rewardItemValue2, false);
		grid_Item.Reposition();
	}
	/// <summary>
	/// 報酬エリアのアクティブを設定する
	/// </summary>
	/// <param name="isActive">表示非表示オブジェクト</param>
	private void SetActiveReward(bool isActive)
	{
		// goReward and goNoneReward are always set to opposite states.
		UIUtil.SetActive(goReward, isActive);
		UIUtil.SetActive(goNoneReward, !isActive);
	}
	/// <summary>
	/// 報酬報酬枠圏外表示
	/// </summary>
	private void SetNotEnoughRewardRank()
	{
		// Replaces caption slot 0 with text 912242 before hiding the rewards. The replacement
		// stays until Initialize runs again.
		Unit.StringUIs.SetLabel(stringUIs, 0, 912242);
		SetActiveReward(false);
	}
	/// <summary>
	/// 種別に応じたranking情報を取得する
	/// </summary>
	/// <param name="kind">種別</param>
	/// <param name="info">1回の試合の情報</param>
	private int GetRankingByRankKind(Versus.eRankKind kind, VersusInfo info)
	{
		// Unlisted kinds return 0, which passes the negative check in SetInfoReward and is then
		// looked up as ranking 0.
		switch (kind)
		{
		case Versus.eRankKind.UserRank:
			return info.rateInfo.currRankUser;
		case Versus.eRankKind.MaxSuccessive:
			return info.rateInfo.currRankSuccessive;
		case Versus.eRankKind.StrikeOut:
			return info.rateInfo.currRankStrikeOut;
		case Versus.eRankKind.UserClass:
			return info.rateInfo.currSeasonCurrPoint;
		case Versus.eRankKind.HomeRun:
			return info.rateInfo.currRankHomerun;
		default:
			return 0;
		}
	}
}
