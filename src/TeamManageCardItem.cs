/*
 * Shows one player card slot on a team management lineup screen. It builds a CardUI under a root
 * object, passes on its click and press callbacks, and labels the slot with a one-based order
 * number and a position name. Apply does the first full setup, with the change buttons hidden and
 * no blind. Adjust refreshes an existing slot against the current swap selection held in a
 * SetInfo, and blinds cards that cannot take part. SetSelected then marks this card as source or
 * target and decides which change buttons are shown and enabled. It reads the CardUI, so Apply or
 * Adjust must run first.
 */
using UnityEngine;
using DG.Tweening;

using TeamManage.Roster;

public class TeamManageCardItem : UIBase
{
	[SerializeField]
	private UILabel		label_LineupPosition;
	[SerializeField]
	private UILabel		label_SlotNo;
	[SerializeField]
	private UISprite	label_SlotNoBG;

	[SerializeField]
	private UIButton	button_PlayerChange;
	[SerializeField]
	private UIButton	button_PositionChange;

	[SerializeField]
	private GameObject	goCardRoot;
	[SerializeField]
	private GameObject	prefab_Card;

	[SerializeField]
	private UIWidget			uiWidget;
	[SerializeField]
	private BoxCollider		boxCollider;

	[SerializeField]
	private UISprite	sprite_BlindBG;

	[SerializeField]
	private SelectCardType		selType;

	/// <summary>
	/// Set by Apply or Adjust; until then playerBase reads as null and uniqueID as 0.
	/// </summary>
	private	CardUI		uiCard;

	public PlayerBase		playerBase { get { return uiCard == null ? null : uiCard.playerBase; } }
	public int				uniqueID { get { return uiCard == null ? 0 : uiCard.uniqueID; } }

	[SerializeField]
	[Header("Line")]
	private PlayStyleLineGroupUI	lineGroup;


	public dgOnUIEventArg1		onClickCard;
	public dgOnUIEventArg1		onPressCard;
	public dgOnUIEvent			onPlayerChangeEvent;
	public dgOnUIEvent			onPositionChangeEvent;

	/// <summary>
	/// Blinding enables the box collider and shows the blind sprite together, so this reports the
	/// collider's state. It is false when no collider is assigned.
	/// </summary>
	public bool					isBlind
	{
		get { return null != boxCollider && boxCollider.enabled; }
	}

	/// <summary>
	/// A null player leaves the slot unchanged. The card's click and press callbacks are wired only
	/// here, not in Adjust.
	/// </summary>
	public void Apply(TeamManage.SetInfo setInfo, PlayerBase player)
	{
		if (player != null)
		{
			UIUtil.SetActive(button_PlayerChange, false);
			UIUtil.SetActive(button_PositionChange, false);
			SetStaticUI();

			uiCard = goCardRoot.GetPrefab<CardUI>(prefab_Card);
			uiCard.Apply(player);
			uiCard.onClickUID = new CardUI.dgOnClickCard(OnClickCard);
			uiCard.onPressEvent = new CardUI.dgOnClickCard(OnPressCard);

			//	이름 장식
			SetNameDeco(player);

			//	블라인드
			SetBlinded(false);

			//	라인
			if (null != lineGroup)
				lineGroup.Init();

			//	슬롯번호
			SetLineupInfo(setInfo, player);
		}
	}

	/// <summary>
	/// Unlike Apply, this does not rewire callbacks or reset the buttons; it works out the blind
	/// state again from the current selection.
	/// </summary>
	public void Adjust(TeamManage.SetInfo setInfo, PlayerBase player)
	{
		if (player != null)
		{
			uiCard = goCardRoot.GetPrefab<CardUI>(prefab_Card);
			uiCard.Adjust(player);

			//	이름 장식
			SetNameDeco(player);

			//	블라인드
			SetBlinded(setInfo, player);
				
			//	슬롯번호
			SetLineupInfo(setInfo, player);
		}
	}

	/// <summary>
	/// Cards that are the current source or target are never blinded. With a blinded target, a card
	/// is blinded when the target has no stat above zero for this card's pitcher or batter
	/// position, picked by isPitcherType. With a blinded source, the check runs only in Lineup
	/// slots. Its batter branch skips cards whose position is Max or P, so those stay unblinded.
	/// </summary>
	private void SetBlinded(TeamManage.SetInfo setInfo, PlayerBase player)
	{
		PlayerBase destPlayer = null;
		bool bBlind = false;

		//	선택된 카드 자신은 블라인드 처리하지 않음
		if (player.uniqueID != setInfo.srcUID && player.uniqueID != setInfo.destUID && player != null)
		{
			if (setInfo.isDestBlind)
			{
				//	타겟 카드 기준 체크
				destPlayer = CardManager.Inst.FindCard(setInfo.destUID);
				if (destPlayer.GetPositionStat(setInfo.isPitcherType ? player.pitcherPosition : player.batterPosition) <= 0)
				{
					bBlind = true;
				}
			}
			else if (setInfo.isSrcBlind)
			{
				//	소스 카드 기준 체크
				destPlayer = CardManager.Inst.FindCard(setInfo.srcUID);
				if (destPlayer != null && this.selType == SelectCardType.Lineup)
				{
					if (setInfo.isPitcherType)
					{	//	투수 포지션이라면
						if (destPlayer.GetPositionStat(player.pitcherPosition) <= 0)
							bBlind = true;
					}
					else if (player.batterPosition != PlayerPosition.Max && player.batterPosition != PlayerPosition.P)
					{	//	타자 포지션 체크
						if (destPlayer.GetPositionStat(player.batterPosition) <= 0)
							bBlind = true;
					}
				}
			}
		}

		SetBlinded(bBlind);
	}
	private void SetBlinded(bool bBlind)
	{
		if (null != boxCollider)
			boxCollider.enabled = bBlind;
		UIUtil.SetActive(sprite_BlindBG, bBlind);
	}

	/// <summary>
	/// Clears the target highlight and hides both buttons first, so a card that was selected before
	/// goes back to normal. An empty slot, with uniqueID 0, stops there.
	/// </summary>
	public void SetSelected(TeamManage.SetInfo setInfo)
	{
		uiCard.SetSelected(false, Card.SelectType.Dest);

		UIUtil.SetActive(button_PlayerChange, false);
		UIUtil.SetActive(button_PositionChange, false);

		if (uniqueID <= 0)
			return;

		if (uniqueID == setInfo.destUID)
		{	//	타겟 카드로 설정
			uiCard.SetSelected(true, Card.SelectType.Dest);

			//	버튼 액티브 설정
			UIUtil.SetActive(button_PlayerChange, setInfo.isDestChange);
			// The position button shows only when changing is allowed, the lineup is Batter and
			// the source came from a Lineup slot.
			UIUtil.SetActive(button_PositionChange, setInfo.isDestChange && IsPositionButtonActive(setInfo));

			//	포지션 체인지 버튼 활성화
			UIUtil.SetButtonEnable(button_PositionChange, IsPositionButtonEnable(setInfo));
		}
		else if (uniqueID == setInfo.srcUID)
		{	//	소스 카드로 설정
			uiCard.SetSelected(true, Card.SelectType.Src);

			//	버튼 액티브 설정
			UIUtil.SetActive(button_PlayerChange, setInfo.isSrcChange);
			UIUtil.SetActive(button_PositionChange, setInfo.isSrcChange && IsPositionButtonActive(setInfo));

			//	포지션 체인지 버튼 활성화
			UIUtil.SetButtonEnable(button_PositionChange, IsPositionButtonEnable(setInfo));
		}
	}

	/// <summary>
	/// The button handlers only pass on to the subscribed events and do nothing when none is set.
	/// </summary>
	public void OnClickPlayerChange()
	{
		if (onPlayerChangeEvent != null)
			onPlayerChangeEvent();
	}
	public void OnClickPositionChange()
	{
		if (onPositionChangeEvent != null)
			onPositionChangeEvent();
	}

	/// <summary>
	/// Init runs before each line change; without a line group both methods do nothing.
	/// </summary>
	public void SetLine(bool isActive)
	{
		if (null != lineGroup)
		{
			lineGroup.Init();
			lineGroup.SetLine(isActive);
		}
	}
	public void SetEndLine(bool isActive)
	{
		if (null != lineGroup)
		{
			lineGroup.Init();
			lineGroup.SetEndLine(isActive);
		}
	}

	//////////////////////////////////////////////////////////////////////////
	///	Private class methods

	//	버튼 설정
	private void SetStaticUI()
	{
		UIUtil.SetButton(button_PlayerChange, true, 925207);
		UIUtil.SetButton(button_PositionChange, true, 925208);
	}
	private bool IsPositionButtonActive(TeamManage.SetInfo setInfo)
	{
		if (setInfo.lineupType == TeamManage.Roster.LineupType.Batter)
		{
			if (SelectCardType.Lineup == setInfo.srcSelType)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns false when this card is the target itself, or when the source is a pitcher. In a
	/// Batter lineup with a Lineup source, positions must fit both ways, first against the target
	/// and then against the source. A missing target or source skips its part, so with neither the
	/// result is true.
	/// </summary>
	private bool IsPositionButtonEnable(TeamManage.SetInfo setInfo)
	{
		//	1.	타겟 카드 체크
		if (null != setInfo.destPlayer)
		{
			//	자신에게는 변경 방법이 없도록
			if (uiCard.uniqueID == setInfo.destUID)
				return false;

			if (setInfo.lineupType == TeamManage.Roster.LineupType.Batter && setInfo.srcSelType == SelectCardType.Lineup)
			{
				//	타겟 카드와 이 카드의 포지션이 서로 충족하는지 확인
				if (!IsSatisfyPosition(uiCard.playerBase, setInfo.destPlayer))
					return false;

				if (!IsSatisfyPosition(setInfo.destPlayer, uiCard.playerBase))
					return false;
			}
		}

		//	2.	소스 카드 체크
		if (null != setInfo.srcPlayer)
		{
			//	소스 투수 체크
			if (setInfo.srcPlayer.isPitcher)
				return false;

			if (setInfo.lineupType == TeamManage.Roster.LineupType.Batter && setInfo.srcSelType == SelectCardType.Lineup)
			{
				//	소스 카드와 이 카드의 포지션이 서로 충족하는지 확인
				if (!IsSatisfyPosition(uiCard.playerBase, setInfo.srcPlayer))
					return false;

				if (!IsSatisfyPosition(setInfo.srcPlayer, uiCard.playerBase))
					return false;
			}
		}

		return true;
	}

	//	포지션 변경할 때 가능한 포지션 체크 
	private bool IsSatisfyPosition(PlayerBase main, PlayerBase swap)
	{
		if (main.batterPosition == PlayerPosition.Max)
			return false;

		if (swap.batterPosition == PlayerPosition.Max)
			return false;

		if (main.batterPosition == PlayerPosition.P)
		{
			//	투-투 체크
			if (swap.batterPosition == PlayerPosition.P)
				return true;

			return main.GetPositionStat(swap.batterPosition) > 0;
		}

		//	비교 스왑이 타자 포지션에 맞는 능력치가 있는지
		if (swap.GetPositionStat(main.batterPosition) <= 0)
			return false;

		//	투-타 체크
		if (swap.batterPosition == PlayerPosition.P)
			return true;

		return main.GetPositionStat(swap.batterPosition) > 0;
	}
	/// <summary>
	/// Slot numbers are shown one-based, so batterIndex 0 displays "1". Pitchers number by
	/// pitcherIndex in a Batter lineup or for a pitcher coach, and by batterIndex otherwise. Their
	/// position name always comes from pitcherIndex.
	/// </summary>
	private void SetLineupInfo(TeamManage.SetInfo setInfo, PlayerBase player)
	{
		if (false == player.IsPitcher())
		{
			UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());
			
			//	타순에 해당하는 포지션 이름
			UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemBatterPositionName(player.batterPosition));
		}
		else
		{
			if (setInfo.lineupType == TeamManage.Roster.LineupType.Batter || setInfo.isPitcherCoach)
				UIUtil.SetLabel(label_SlotNo, (player.pitcherIndex + 1).ToString());
			else
				UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());

			//	타순에 해당하는 포지션 이름
			UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemPitcherName(player.pitcherIndex));
		}
	}

	/// <summary>
	/// Batters with batterIndex below 9 and pitchers with pitcherIndex below 5 show the slot number
	/// badge and move the position label right to x=7. All others hide the badge and place the
	/// label at x=0. Example: batterIndex 10 hides the badge and the number label.
	/// </summary>
	private void SetNameDeco(PlayerBase player)
	{
		if (false == player.IsPitcher())
		{
			if (player.batterIndex < 9)
			{
				UIUtil.SetActive(label_SlotNoBG, true);
				UIUtil.SetActive(label_SlotNo, true);

				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(7.0f, 1.0f, 0.0f);
				}
			}
			else
			{
				UIUtil.SetActive(label_SlotNoBG, false);
				UIUtil.SetActive(label_SlotNo, false);

				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
				}
			}
		}
		else
		{
			if (player.pitcherIndex < 5)
			{
				UIUtil.SetActive(label_SlotNoBG, true);
				UIUtil.SetActive(label_SlotNo, true);

				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(7.0f, 1.0f, 0.0f);
				}
			}
			else
			{
				UIUtil.SetActive(label_SlotNoBG, false);
				UIUtil.SetActive(label_SlotNo, false);

				if (null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
				}
			}
		}
	}

	/// <summary>
	/// Passes on the card id from CardUI clicks and presses to the subscribed handler, and does
	/// nothing when none is set.
	/// </summary>
	private void OnClickCard(int uID)
	{
		if (onClickCard != null)
			onClickCard(uID);
	}

	private void OnPressCard(int uID)
	{
		if (onPressCard != null)
			onPressCard(uID);
	}
}
