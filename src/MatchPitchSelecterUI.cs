/*
 * Shows a pitcher's pitches in a ring of slots, lets a stick direction pick one, and then shows
 * the chosen pitch in a separate item. OnEnter drives it: admission, player-change, inning-end and
 * status states call Reset, while PitchAndSteal loads the defending pitcher, moves the widget to
 * the strike zone and, under catcher lead, locks input and jumps to the chosen-pitch view.
 * selectedIdx is the shared selection, with -1 meaning nothing chosen. The widget is only visible
 * in PitchAndSteal during a manual game.
 */
using Match;
using System;
using UnityEngine;
using Manage;
using Unit;

public class MatchPitchSelecterUI : UIBase, IGameStateUI
{
	[Serializable]
	public class PitchItemUI
	{
		public GameObject gameObject;
		public UILabel label_Name;
		public UILabel label_Rank;
		public UISprite sprite_GradeBG;
		public UISprite sprite_SelectBG;
		public Unit.PlayerPitchRankUI uiPitchRank;

		public bool isActive
		{
			// False when no GameObject is assigned, so OnSeletected also skips slots that Set has
			// hidden.
			get { return gameObject != null && gameObject.activeSelf == true; }
		}

		public void SetValue(bool bValue)
		{
			UIUtil.SetActive(sprite_SelectBG, bValue);
		}

		public void SetActive(bool bActive)
		{
			if (gameObject != null)
				UIUtil.SetActive(gameObject, bActive);
		}

		public void SetName(int pitchID)
		{
			if (label_Name == null)
				return;

			string pitchName = string.Empty;
			// A pitch ID of zero or less leaves the label blank instead of looking up a name.
			if (pitchID > 0)
			{
				if (Config.isSYVIZO)
					pitchName = Manage.Utility.GetPitchTypeString(pitchID);
				else
					pitchName = Manage.Utility.GetPitchTypeEngString(pitchID);
			}

			UIUtil.SetLabel(label_Name, pitchName);
		}

		public void SetRank(int rank)
		{
			if (label_Rank == null)
				return;

			// A rank of zero or less clears the label.
			if (rank > 0)
				UIUtil.SetLabel(label_Rank, Manage.Utility.GetGradeRating(rank));
			else
				UIUtil.SetLabel(label_Rank, string.Empty);
		}

		public void SetRankLabelColor(bool bSelected)
		{
			if (label_Rank == null)
				return;

			UIUtil.SetColor(label_Rank, CustomColor.Color_07);
		}

		public void SetRankBGColor(Player player, PitchType pitchType)
		{
			if (player == null)
				return;

			var pitchStat = player.playerStatus.GetPitch(pitchType);
			if (pitchStat == null)
				return;

			// The grade background colour comes from the pitch's average, looked up through
			// PlayerDefinePitchColorTBL and then ContentsColorTBL, and falls back to white when
			// there is no row.
			var iRank = pitchStat.average;

			UIUtil.SetColor(sprite_GradeBG, GetRankColor(iRank));
		}

		Color GetRankColor(int pitchStat)
		{
			var colorData = PlayerDefinePitchColorTBL.GetData(pitchStat);
			if (colorData != null)
				return ContentsColorTBL.GetColor(colorData.colorNo);

			return Color.white;
		}
	}

	[SerializeField] private GameObject			object_Selecter;
	/// <summary>
	/// Indexed both by the int value of PitchType and by ConvertDirection's result, so each slot
	/// serves as both a pitch and a stick direction.
	/// </summary>
	[SerializeField] private PitchItemUI[]		item_pitches = new PitchItemUI[(int)PitchType.Max];
	[SerializeField] private PitchItemUI		item_Selected;

	public int selectedIdx { get; private set; }
	/// <summary>
	/// With nothing selected this falls back to Pitch1, so ChangeStep still has a pitch to read.
	/// </summary>
	public PitchType selectType { get { return (selectedIdx < 0 ? PitchType.Pitch1 : (PitchType)selectedIdx); } }

	public bool isLock { get; private set; }

	Player							pitcher;
	// 포수 리드 여부.
	bool isCatcherLead { get { return gameMgr.isCatcherLead; } }

	public override void Init ()
	{
		base.Init();
	}

	public override void Clear ()
	{
		base.Clear();
		object_Selecter = null;
		for (int i=0; i<item_pitches.Length; ++i)
			item_pitches[i] = null;

		item_pitches = null;
		item_Selected = null;
		pitcher = null;
	}

	public void Set(Player player)
	{
		pitcher = player;
		if (pitcher == null)
			return;

		if (item_pitches == null)
			return;

		for (var pitch=PitchType.Pitch1; pitch<=PitchType.Pitch8; ++pitch)
		{
			// Pitch types beyond the array length have no slot and are skipped.
			if((int)pitch >= item_pitches.Length)
				continue;

			var pitchStat = player.playerStatus.GetPitch(pitch);
			if (pitchStat == null)
				return;

			// An invalid pitch hides its slot, which also makes it unselectable in OnSeletected.
			item_pitches[(int)pitch].SetActive(pitchStat.isValid);
			item_pitches[(int)pitch].SetName(pitchStat.pitchID);
			item_pitches[(int)pitch].SetRank(pitchStat.average);
			item_pitches[(int)pitch].SetRankBGColor(player, pitch);

		}
	}

	public void Reset()
	{
		selectedIdx  = -1;
		isLock 		 = false;
		ChangeStep(false);
		// Called here as well because ChangeStep returns before its own ResetPitches when
		// item_Selected is unassigned.
		ResetPitches();
	}

	public void ResetPitches()
	{
		if (item_pitches == null)
			return;

		for (int i=0; i<item_pitches.Length; ++i)
		{
			item_pitches[i].SetValue(false);
			item_pitches[i].SetRankLabelColor(false);
		}
	}

	public void OnSeletected(StickDirections direction)
	{
		// For example, Right_Down gives 3. The input is ignored when locked, out of range,
		// inactive, or already selected.
		var idx = ConvertDirection(direction);

		if (isLock)
			return;

		if (item_pitches == null)
			return;

		if (idx < 0 || item_pitches.Length <= idx)
			return;

		if (item_pitches[idx] == null)
			return;

		if (!item_pitches[idx].isActive)
			return;

		if (selectedIdx == idx)
			return;

		// The previous highlight is cleared first, so only one slot stays highlighted.
		if(selectedIdx >= 0)
		{
			item_pitches[selectedIdx].SetValue(false);
			item_pitches[selectedIdx].SetRankLabelColor(false);
		}

		if(0 <= idx)
		{
			item_pitches[idx].SetValue(true);
			item_pitches[idx].SetRankLabelColor(true);
			selectedIdx = idx;
		}
	}

	public void SetLock(bool bLock)
	{
		isLock = bLock;
	}

	public void SetCatcherLead(PitchType pitchType)
	{
		// Sets the selection without highlighting or checking the lock; ChangeStep reads it
		// through selectType.
		selectedIdx = (int)pitchType;
	}

	public void ChangeStep(bool bNext)
	{
		// A true bNext hides the slot ring and shows the chosen-pitch item, and false does the
		// reverse.
		if ( object_Selecter != null )
			object_Selecter.SetActive(!bNext);
		
		if (item_Selected == null)
			return;

		item_Selected.SetActive(bNext);
		ResetPitches();

		if (pitcher == null)
			return;

		var pitchStat = pitcher.playerStatus.GetPitch(selectType);
		if (pitchStat == null)
			return;

		// Recomputes visibility so that an invalid chosen pitch keeps the item hidden even when
		// advancing.
		item_Selected.SetActive(bNext && pitchStat.isValid);
		item_Selected.SetName(pitchStat.pitchID);
		item_Selected.SetRank(pitchStat.average);
		item_Selected.SetRankLabelColor(true);
		item_Selected.SetRankBGColor(pitcher, selectType);
	}

	public void Reposition()
	{
		var strikeZone = GameUtil.GetStrikeZoneSize();
		Vector2 vPos = transform.position;
		vPos.x = strikeZone.x;
		vPos.y = strikeZone.y;
		// Assigning the Vector2 back to the Vector3 position sets z to zero.
		transform.position = vPos;
	}

	int ConvertDirection(StickDirections direction)
	{
		switch (direction)
		{
			// Directions run clockwise from Up (0) to Left_Up (7). Any other direction returns -1
			// and is ignored by the caller.
			case StickDirections.Up:			return 0;
			case StickDirections.Right_Up:		return 1;
			case StickDirections.Right:			return 2;
			case StickDirections.Right_Down:	return 3;
			case StickDirections.Down:			return 4;
			case StickDirections.Left_Down:		return 5;
			case StickDirections.Left:			return 6;
			case StickDirections.Left_Up:		return 7;
		}

		return -1;
	}
    #region Match.IGameStateUI implementation

    public GameManager gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

    public DataManager dataMgr
    {
        get
        {
            return Match.Instance.dataMgr;
        }
    }

    public void OnEnter(StateType state)
	{
        SetActive(state);

		switch (state) 
		{
			case StateType.PitcherAdmission:
			case StateType.BatterAdmission:
			case StateType.ChangePlayer:
			case StateType.ChangeInningEnd:
			case StateType.PlayerStatusView:
				Reset();
				break;
            case StateType.PitchAndSteal:
				Set(gameMgr.defenseTeam.pitcher);
				Reposition();

				// Under catcher lead the player cannot choose, so the view jumps to whatever
				// selectedIdx already holds.
				if(isCatcherLead)
				{
					SetLock(true);
					ChangeStep(true);
				}
                break;
		}
	}

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    public void SetActive(StateType state)
    {
        bool bEnable = false;

        // Every other state hides the widget.
        if (state == StateType.PitchAndSteal)
            bEnable = gameMgr.isManualGame;

        base.SetActive(bEnable);
    }
    #endregion

}
