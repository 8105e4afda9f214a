/*
 * Shows the attacking team's starting lineup for the match state AttackLineupInfo: team info,
 * batters, pitcher, team abilities and staff. OnEnter shows the panel only for that state and then
 * calls Apply, which fills every section from the attacking team and starts NextSelect. NextSelect
 * highlights one batter row at a time and mirrors that batter on the front card. Init must run
 * first, because Apply relies on the staff cards and front card it creates.
 */
using UnityEngine;

public class MatchOffenceLineupUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private MatchStartLineupItem[] item_lineupPlayers;

	[SerializeField]
	private MatchStartLineupItem item_Pitcher;

	[SerializeField]
	private GameObject object_CardRoot;

	[SerializeField]
	private GameObject object_CardPrefab;

	[SerializeField]
	private Unit.TeamInfoUI unit_teamInfo;

	[SerializeField]
	private Unit.StringUIs unit_StringUIs;

	[SerializeField]
	private Unit.TeamAbilityUnitUI[] unit_TeamAbility = new Unit.TeamAbilityUnitUI[4];

	[Header("Staff")]
	[SerializeField]
	private GameObject[] go_Staffs;

	[SerializeField]
	private UILabel label_Manager;

	[SerializeField]
	private UILabel label_CoachPitcher;

	[SerializeField]
	private UILabel label_CoachBatter;

	[SerializeField]
	private UILabel[] label_Empty;

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	/// <summary>
	/// Always reads the current attacking team, so each Apply reflects whichever side is batting at
	/// that moment.
	/// </summary>
	private Match.Team team
	{
		get
		{
			return this.gameMgr.attackTeam;
		}
	}

	private FrontCardItem frontCard { get; set; }

	/// <summary>
	/// Index of the next batter row to highlight. NextSelect advances it by one on each call.
	/// </summary>
	private int selectedIDx { get; set; }

	private StaffSmallCardUI[] staffCards { get; set; }

	public override void Init()
	{
		base.Init();
		if (this.object_CardPrefab != null)
		{
			this.frontCard = UIUtil.GetPrefab<FrontCardItem>(this.object_CardRoot, this.object_CardPrefab, false);
		}
		if (this.go_Staffs != null)
		{
			// Sized for three staff slots and indexed in step with go_Staffs.
			if (this.staffCards == null)
			{
				this.staffCards = new StaffSmallCardUI[3];
			}
			for (int i = 0; i < this.go_Staffs.Length; i++)
			{
				this.staffCards[i] = UIUtil.GetPrefab<StaffSmallCardUI>(this.go_Staffs[i], AppResc.staffSmallCardPrefab, false);
			}
		}
		this.SetStaticStrings();
	}

	public void Apply()
	{
		if (this.unit_teamInfo != null)
		{
			this.unit_teamInfo.Apply(this.team.teamInfo);
			this.unit_teamInfo.SetTeamSubColorFromTeamID(this.team.teamInfo.teamID, 0.4f);
		}
		if (this.item_lineupPlayers != null && 0 < this.item_lineupPlayers.Length)
		{
			// Loops over the team's batters rather than the rows, so batter i fills row i.
			for (int i = 0; i < this.team.batters.Length; i++)
			{
				Match.Player player = this.team.batters[i];
				if (player != null && this.item_lineupPlayers[i] != null)
				{
					this.item_lineupPlayers[i].Apply(this.team.teamInfo.teamID, player, player.sBatterRec, true);
				}
			}
		}
		if (this.item_Pitcher != null)
		{
			this.item_Pitcher.Apply(this.team.teamInfo.teamID, this.team.pitcher, this.team.pitcher.sPitcherRec, false);
		}
		this.ApplyTeamAbility();
		this.ApplyStaff();
		this.NextSelect();
	}

	private void ApplyTeamAbility()
	{
		// Every slot except the last gets the ability with the same index. Its background category
		// is i + 1, so slot 0 uses category 1. The loop stops early when the team has fewer
		// ability IDs than slots.
		for (int i = 0; i < this.unit_TeamAbility.Length - 1; i++)
		{
			if (this.team.teamInfo.teamAbilityIDs.Length <= i)
			{
				break;
			}
			this.unit_TeamAbility[i].SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
			TeamAbilityData data = TeamAbilityTBL.GetData(this.team.teamInfo.teamAbilityIDs[i]);
			if (this.unit_TeamAbility[i])
			{
				this.unit_TeamAbility[i].Apply(data);
			}
		}
		// The last slot is filled only when there are at least five IDs. With four slots, IDs 0–2
		// go to slots 0–2, and IDs 3 and 4 share slot 3.
		if (this.team.teamInfo.teamAbilityIDs.Length < 5)
		{
			return;
		}
		TeamAbilityData fourthAbility = TeamAbilityTBL.GetData(this.team.teamInfo.teamAbilityIDs[3]);
		TeamAbilityData fifthAbility = TeamAbilityTBL.GetData(this.team.teamInfo.teamAbilityIDs[4]);
		this.unit_TeamAbility[this.unit_TeamAbility.Length - 1].Apply(fourthAbility, fifthAbility);
		if (fourthAbility != null && TeamAbilityTBL.IsInAIList(fourthAbility.teamAbilityID))
		{
			this.unit_TeamAbility[this.unit_TeamAbility.Length - 1].SetTeamIcon(this.team.teamInfo.teamNo);
		}
	}

	private void ApplyStaff()
	{
		StaffBase[] staffs = this.team.staffs;
		for (int i = 0; i < this.go_Staffs.Length; i++)
		{
			StaffBase slotStaff = null;
			if (staffs != null)
			{
				// Slot i takes the first staff whose staffPosition equals i + 1, so position 2
				// lands in slot index 1. A slot with no match shows its empty label instead of a
				// card.
				for (int j = 0; j < staffs.Length; j++)
				{
					StaffBase candidate = staffs[j];
					if (candidate != null && (int)candidate.staffPosition == i + 1)
					{
						slotStaff = candidate;
						break;
					}
				}
			}
			this.staffCards[i].Apply(slotStaff);
			UIUtil.SetActive(this.staffCards[i], slotStaff != null);
			UIUtil.SetActive(this.label_Empty[i], slotStaff == null);
		}
	}

	private void SetStaticStrings()
	{
		// Fills the fixed labels from text IDs. This runs once from Init, not on each Apply.
		Unit.StringUIs.SetLabel(this.unit_StringUIs, 0, 910002);
		for (int i = 0; i < this.label_Empty.Length; i++)
		{
			UIUtil.SetLabel(this.label_Empty[i], 910140, null);
		}
		UIUtil.SetLabel(this.label_Manager, 910137, null);
		UIUtil.SetLabel(this.label_CoachPitcher, 910138, null);
		UIUtil.SetLabel(this.label_CoachBatter, 910139, null);
	}

	private void NextSelect()
	{
		// Cancels any pending NextSelect call so that repeated calls don't stack up.
		base.CancelInvoke("NextSelect");
		if (this.item_lineupPlayers == null)
		{
			return;
		}
		// Stops once every row has been highlighted.
		if (this.item_lineupPlayers.Length <= this.selectedIDx)
		{
			return;
		}
		if (0 < this.selectedIDx && this.item_lineupPlayers[this.selectedIDx - 1] != null)
		{
			this.item_lineupPlayers[this.selectedIDx - 1].SetSelected(false);
		}
		this.item_lineupPlayers[this.selectedIDx].SetSelected(true);
		if (this.frontCard != null && this.item_lineupPlayers[this.selectedIDx].player != null)
		{
			this.frontCard.Apply(this.item_lineupPlayers[this.selectedIDx].player);
			this.frontCard.SetConditionActive(true);
		}
		this.selectedIDx++;
		// Schedules OnClickDecide one second later.
		base.Invoke("OnClickDecide", 1f);
	}

	public void OnEnter(Match.StateType state)
	{
		this.SetActive(state);
		// Apply runs only while the panel is visible, that is, in AttackLineupInfo.
		if (!this.isActive)
		{
			return;
		}
		this.Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool active = false;
		// The panel is active only in AttackLineupInfo and hidden in every other state.
		if (state == Match.StateType.AttackLineupInfo)
		{
			active = true;
		}
		base.SetActive(active);
	}
}
