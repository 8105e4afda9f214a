using System.Collections.Generic;
using UnityEngine;
using TeamManage.Roster;

/// <summary>
/// Lineup screen of one roster (A or B). Two cards are picked, a lineup card first (dest) and a
/// lineup or inventory card second (src); the change step sends the swap and the reply redraws the
/// screen from the model. Staff are picked from the staff inventory and take the lineup slot of
/// their position.
/// </summary>
public class TeamManageRosterScene : TeamManageSubScene
{
	public TeamManageRosterScene(TeamManageScene root, TeamManageSubScene.Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
		this.rosterNo = (TeamManageSubScene.Type.Roster_B == type) ? Roster.maxRosterNo : Roster.defRosterNo;
	}

	public int rosterNo { get; private set; }

	public TeamManage.SetInfo setInfo { get; private set; }

	public TeamManageRosterSceneUI rosterUI { get; private set; }

	public List<PlayerBase> lineupList { get; private set; } = new List<PlayerBase>();

	public List<PlayerBase> invenList { get; private set; } = new List<PlayerBase>();

	public Roster roster { get { return this.rosterMgr.FindRoster(this.rosterNo); } }

	public override void Enter()
	{
		base.Enter();

		if (null == this.setInfo)
			this.setInfo = new TeamManage.SetInfo(TeamManage.ContentsType.TeamManageScene, this.rosterNo, LineupType.Pitcher, false);
		this.setInfo.ResetPlayer();
		this.setInfo.ResetStaff();
		this.setInfo.ResetCardUID();

		if (null == this.rosterUI)
		{
			this.rosterUI = this.sceneUI.ActiveRosterLineupUI();
			if (null != this.rosterUI)
				this.BindUI();
		}

		this.Apply();
	}

	public override void Exit()
	{
		if (null != this.rosterUI)
		{
			this.sceneUI.InactiveRosterLineupUI();
			this.rosterUI = null;
		}

		base.Exit();
	}

	/// <summary>
	/// Back first drops a picked card; with nothing picked the manager goes back.
	/// </summary>
	public override bool OnBack()
	{
		if (null != this.setInfo && (this.setInfo.isDestCard || this.setInfo.isSrcCard || this.setInfo.isDestStaffValid || this.setInfo.isSrcStaffValid))
		{
			this.ResetSelect();
			return true;
		}

		return false;
	}

	public override void Adjust()
	{
		if (null != this.rosterUI)
			this.rosterUI.Adjust(this.setInfo, this.lineupList, this.invenList);
	}

	private void BindUI()
	{
		this.rosterUI.onChangeLineupType = this.ChangeLineupType;
		this.rosterUI.onChangeDH = this.ChangeDH;
		this.rosterUI.onBackScene = this.OnBack;
		this.rosterUI.onClickSwap = this.ApplyChangeStep;
		this.rosterUI.onClickSort = this.OnClickSort;
		this.rosterUI.onClickFilter = this.OnClickFilter;
		this.rosterUI.isPlayerLineupType = () => this.setInfo.isPlayer;

		if (null != this.rosterUI.uiLineupGroup)
		{
			this.rosterUI.uiLineupGroup.onClickCard = uid => this.OnClickLineupCard(this.FindLineup(uid));
			this.rosterUI.uiLineupGroup.onPressCard = this.OnClickDetail;
			this.rosterUI.uiLineupGroup.onClickPlayerChange = this.ApplyChangeStep;
			this.rosterUI.uiLineupGroup.onClickPositionChange = this.ApplyPositionChange;
		}

		if (null != this.rosterUI.uiInvenGroup)
		{
			this.rosterUI.uiInvenGroup.onClickCard = uid => this.OnClickInvenCard(this.cardMgr.FindCard(uid));
			this.rosterUI.uiInvenGroup.onPressCard = this.OnClickDetail;
		}

		if (null != this.rosterUI.uiStaffInvenGroup)
		{
			this.rosterUI.uiStaffInvenGroup.onClickCard = this.OnClickStaffInvenCard;
			this.rosterUI.uiStaffInvenGroup.onClickChange = this.ApplyStaffChange;
		}

		if (null != this.rosterUI.uiSelectStep)
			this.rosterUI.uiSelectStep.onClickCancel = this.ResetSelect;

		if (null != this.rosterUI.uiChangeStep)
		{
			this.rosterUI.uiChangeStep.onClickChange = this.ApplyChangeStep;
			this.rosterUI.uiChangeStep.onClickDestCancel = this.OnClickDestCancel;
			this.rosterUI.uiChangeStep.onClickSrcCancel = this.OnClickSrcCancel;
		}

		if (null != this.rosterUI.uiChangeStaffStep)
		{
			this.rosterUI.uiChangeStaffStep.onClickDestCancel = this.ResetSelect;
			this.rosterUI.uiChangeStaffStep.onClickSrcCancel = this.ResetSelect;
		}

		if (null != this.rosterUI.uiSortBox)
			this.rosterUI.uiSortBox.onSort = this.OnSort;

		if (null != this.rosterUI.uiPosFilterBox)
			this.rosterUI.uiPosFilterBox.onClickFilter = this.OnFilter;
	}

	/// <summary>
	/// Reloads both lists from the model and redraws the screen.
	/// </summary>
	public void Apply()
	{
		if (null == this.setInfo)
			return;

		this.lineupList = this.GetLineupList();
		this.invenList = this.GetInvenList();

		if (null != this.rosterUI)
			this.rosterUI.Apply(this.setInfo, this.lineupList, this.invenList);

		this.UpdateStep();
	}

	/// <summary>
	/// Pitchers in pitching order, or batters in batting order (with or without DH).
	/// </summary>
	public List<PlayerBase> GetLineupList()
	{
		if (this.setInfo.isPitcherType)
			return this.rosterMgr.GetLineupPitchers(this.rosterNo) ?? new List<PlayerBase>();

		if (LineupType.Batter == this.setInfo.lineupType)
		{
			if (this.setInfo.isDH)
				return this.rosterMgr.GetLineupBatters(this.rosterNo) ?? new List<PlayerBase>();
			return this.rosterMgr.GetLineupBatters(this.rosterNo, this.setInfo.starterPitcher) ?? new List<PlayerBase>();
		}

		return new List<PlayerBase>();
	}

	/// <summary>
	/// The players outside this roster of the lineup's kind, filtered and sorted as the screen asks.
	/// </summary>
	public List<PlayerBase> GetInvenList()
	{
		List<PlayerBase> lst;
		if (this.setInfo.isPitcherType)
			lst = this.cardMgr.GetNonRosterPitchers(this.rosterNo);
		else if (LineupType.Batter == this.setInfo.lineupType)
			lst = this.cardMgr.GetNonRosterBatters(this.rosterNo);
		else
			return new List<PlayerBase>();

		lst = (null == lst) ? new List<PlayerBase>() : lst.FindAll(this.IsFilterMatch);
		lst.Sort(this.ComparePlayer);
		return lst;
	}

	private bool IsFilterMatch(PlayerBase player)
	{
		PositionFilterType filter = this.setInfo.filterType;
		switch (filter)
		{
		case PositionFilterType.Usable:
		case PositionFilterType.PosPitcher:
		case PositionFilterType.PosBatter:
			return true;
		case PositionFilterType.PosDH:
			return PlayerPosition.DH == player.mainPosition;
		default:
			// PosC..PosCP follow PlayerPosition C..CP one step up.
			return (PlayerPosition)((int)filter + 1) == player.mainPosition;
		}
	}

	private int ComparePlayer(PlayerBase a, PlayerBase b)
	{
		switch (this.setInfo.sortType)
		{
		case PlayerSortType.LowOverall:
			return a.overall.CompareTo(b.overall);
		case PlayerSortType.NewPlayer:
			return b.uniqueID.CompareTo(a.uniqueID);
		case PlayerSortType.OldPlayer:
			return a.uniqueID.CompareTo(b.uniqueID);
		default:
			return b.overall.CompareTo(a.overall);
		}
	}

	private PlayerBase FindLineup(int uID)
	{
		return this.lineupList.Find(p => p.uniqueID == uID);
	}

	public void ChangeLineupType(LineupType type, bool forced = false)
	{
		if (!forced && type == this.setInfo.lineupType)
			return;

		this.setInfo.SetLineupType(type);
		this.setInfo.ResetPlayer();
		this.setInfo.ResetStaff();
		this.setInfo.ResetCardUID();
		this.ChangeStepState(StepType.Wait);
		this.Apply();
	}

	/// <summary>
	/// The lineup of the other DH flag is drawn at once, on the tab that shows.
	/// </summary>
	public void ChangeDH(bool isDHo, bool forced = false)
	{
		this.setInfo.SetDHType(isDHo);
		this.ChangeLineupType(this.setInfo.lineupType, true);
	}

	/// <summary>
	/// The first lineup card is the dest; a second one is the src. Pressing a picked card again
	/// drops it.
	/// </summary>
	public void OnClickLineupCard(PlayerBase player)
	{
		if (null == player)
			return;

		if (this.setInfo.destUID == player.uniqueID)
			this.setInfo.ResetDestInfo();
		else if (this.setInfo.srcUID == player.uniqueID)
			this.setInfo.ResetSrcInfo();
		else if (!this.setInfo.isDestCard)
			this.setInfo.SetDestInfo(player, SelectCardType.Lineup);
		else
			this.setInfo.SetSrcInfo(player, SelectCardType.Lineup);

		this.UpdateStep();
	}

	/// <summary>
	/// An inventory card can only come in, so it is always the src.
	/// </summary>
	public void OnClickInvenCard(PlayerBase player)
	{
		if (null == player)
			return;

		if (this.setInfo.srcUID == player.uniqueID)
			this.setInfo.ResetSrcInfo();
		else
			this.setInfo.SetSrcInfo(player, SelectCardType.Inven);

		this.UpdateStep();
	}

	public void OnClickDetail(int uID)
	{
		if (null != this.cardMgr.FindCard(uID))
			PlayerDetailBoxUI.Open(uID, true);
	}

	private void OnClickDestCancel()
	{
		this.setInfo.ResetDestInfo();
		this.UpdateStep();
	}

	private void OnClickSrcCancel()
	{
		this.setInfo.ResetSrcInfo();
		this.UpdateStep();
	}

	public void ResetSelect()
	{
		this.setInfo.ResetPlayer();
		this.setInfo.ResetStaff();
		this.UpdateStep();
	}

	/// <summary>
	/// The step follows the picks: none waits, one is the select step, two is the change step, a
	/// staff pick is the staff step.
	/// </summary>
	private void UpdateStep()
	{
		if (this.setInfo.isSrcStaffValid)
			this.ChangeStepState(StepType.Staff);
		else if (this.setInfo.isDestCard && this.setInfo.isSrcCard)
			this.ChangeStepState(StepType.Change);
		else if (this.setInfo.isDestCard || this.setInfo.isSrcCard)
			this.ChangeStepState(StepType.Select);
		else
			this.ChangeStepState(StepType.Wait);

		this.Adjust();
	}

	public void ChangeStepState(StepType type)
	{
		this.setInfo.SetStepType(type);

		if (null == this.rosterUI)
			return;

		if (null != this.rosterUI.uiWaitStep) this.rosterUI.uiWaitStep.Exit();
		if (null != this.rosterUI.uiSelectStep) this.rosterUI.uiSelectStep.Exit();
		if (null != this.rosterUI.uiChangeStep) this.rosterUI.uiChangeStep.Exit();
		if (null != this.rosterUI.uiChangeStaffStep) this.rosterUI.uiChangeStaffStep.Exit();

		switch (type)
		{
		case StepType.Wait:
			if (null != this.rosterUI.uiWaitStep)
			{
				this.rosterUI.uiWaitStep.Apply(this.setInfo);
				this.rosterUI.uiWaitStep.Enter();
			}
			break;
		case StepType.Select:
			if (null != this.rosterUI.uiSelectStep)
			{
				this.rosterUI.uiSelectStep.Apply(this.setInfo);
				this.rosterUI.uiSelectStep.Enter();
			}
			break;
		case StepType.Change:
			if (null != this.rosterUI.uiChangeStep)
			{
				this.rosterUI.uiChangeStep.Apply(this.setInfo);
				this.rosterUI.uiChangeStep.Enter();
			}
			break;
		case StepType.Staff:
			if (null != this.rosterUI.uiChangeStaffStep)
			{
				this.rosterUI.uiChangeStaffStep.Apply(this.setInfo);
				this.rosterUI.uiChangeStaffStep.Enter();
			}
			break;
		}
	}

	/// <summary>
	/// Sends the swap of the two picked cards: two lineup cards trade their order, a lineup card
	/// and an inventory card trade places. Without two cards a message says so and nothing is
	/// sent.
	/// </summary>
	public void ApplyChangeStep()
	{
		if (!this.setInfo.isDestCard || !this.setInfo.isSrcCard)
		{
			MessageUI.Active(925207);
			return;
		}

		PlayerBase dest = this.setInfo.destPlayer;
		PlayerBase src = this.setInfo.srcPlayer;

		if (SelectCardType.Inven == this.setInfo.srcSelType)
			this.sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(this.rosterNo, dest.uniqueID, dest.playerID, src.uniqueID, src.playerID);
		else
			this.sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(this.rosterNo, dest.uniqueID, dest.playerID, src.uniqueID, src.playerID, this.setInfo.btDH);
	}

	/// <summary>
	/// Two picked lineup batters trade their field positions and keep their batting order.
	/// </summary>
	public void ApplyPositionChange()
	{
		if (!this.setInfo.isDestCard || !this.setInfo.isSrcCard || SelectCardType.Lineup != this.setInfo.srcSelType || this.setInfo.isPitcherType)
		{
			MessageUI.Active(925207);
			return;
		}

		PlayerBase dest = this.setInfo.destPlayer;
		PlayerBase src = this.setInfo.srcPlayer;
		this.sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(this.rosterNo, dest.uniqueID, dest.playerID, src.uniqueID, src.playerID, this.setInfo.btDH);
	}

	/// <summary>
	/// A staff card from the inventory is the src; the dest is the roster's staff of the same
	/// position, which may be empty.
	/// </summary>
	public void OnClickStaffInvenCard(int uID)
	{
		StaffBase staff = this.staffMgr.FindCard(uID);
		if (null == staff)
			return;

		if (this.setInfo.srcStaffUID == uID)
		{
			this.setInfo.ResetStaff();
			this.UpdateStep();
			return;
		}

		this.setInfo.SetSrcStaffInfo(staff, SelectCardType.Inven);
		StaffBase dest = null;
		Roster r = this.roster;
		if (null != r)
			dest = r.GetLineupStaffs().Find(s => s.staffPosition == staff.staffPosition);
		this.setInfo.SetDestStaffInfo(dest, SelectCardType.Lineup);
		if (null == dest)
			this.setInfo.SetSrcStaffInfo(staff, SelectCardType.Inven);

		this.UpdateStep();
	}

	/// <summary>
	/// Sends the staff swap; without a picked staff card a message says so and nothing is sent.
	/// </summary>
	public void ApplyStaffChange()
	{
		if (!this.setInfo.isSrcStaffValid)
		{
			MessageUI.Active(941112);
			return;
		}

		this.sceneProtocol.OnSend_R_TEAMSTAFF_SWAPINVEN(this.rosterNo,
			this.setInfo.destStaffUID, this.setInfo.destStaffID,
			this.setInfo.srcStaffUID, this.setInfo.srcStaffID);
	}

	/// <summary>
	/// Releases the picked inventory staff member; staff in a roster are refused with a message.
	/// </summary>
	public void ReleaseStaff()
	{
		StaffBase staff = this.setInfo.srcStaff;
		if (null == staff)
		{
			MessageUI.Active(941112);
			return;
		}

		if (staff.IsIncludeToRoster() || staff.isLock)
		{
			MessageUI.Active(941020);
			return;
		}

		this.sceneProtocol.OnSend_R_TEAMSTAFF_RELEASE(new List<int> { staff.uniqueID });
	}

	/// <summary>
	/// A lineup reply ends the change: the picks are dropped and the screen is drawn from the model.
	/// </summary>
	public void OnRecvLineup(bool isOK)
	{
		if (null == this.setInfo)
			return;

		this.setInfo.ResetPlayer();
		this.setInfo.ResetStaff();
		this.ChangeStepState(StepType.Wait);
		this.Apply();
	}

	private void OnClickSort()
	{
		if (null != this.rosterUI && null != this.rosterUI.uiSortBox)
		{
			this.rosterUI.OnSelectSortType();
			this.rosterUI.uiSortBox.Apply(this.setInfo);
		}
	}

	private void OnSort(PlayerSortType type)
	{
		this.setInfo.SetSortType(type);
		this.Apply();
	}

	private void OnClickFilter()
	{
		if (null != this.rosterUI && null != this.rosterUI.uiPosFilterBox)
		{
			this.rosterUI.OnSelectFilterType();
			this.rosterUI.uiPosFilterBox.Apply(this.setInfo, this.setInfo.isPitcherType ? FilterContents.Pitcher : FilterContents.Batter);
		}
	}

	private void OnFilter(PositionFilterType type, bool forced = true)
	{
		this.setInfo.SetFilterType(type);
		this.Apply();
	}
}
