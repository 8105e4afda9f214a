/*
 * Shows two players side by side for comparison, each with a detail panel and front and back
 * cards, plus a shared stat comparison that treats them as pitchers only when both are. Apply must
 * run first, because it stores the players, roster number and callbacks that the two button
 * handlers later pass on. The position-change button is shown only for two non-pitchers and
 * enabled only when the swap passes the roster and position checks.
 */
using UnityEngine;
using System;

public class PlayerCompareUI : MonoBehaviour
{
	[SerializeField] PlayerDetailStateUI DetailStateUI1;
	[SerializeField] PlayerDetailStateUI DetailStateUI2;
	[SerializeField] TeamManagePlayerStatCompareUI uiStatCompare;

	[SerializeField] UILabel[] label = new UILabel[2];
	[SerializeField] UIButton button_ChangePosition;
	[SerializeField] UIButton button_ChangePlayer;
	[SerializeField] GameObject[] RootFrontCard = new GameObject[2];
	[SerializeField] GameObject[] RootBackCard = new GameObject[2];
	
	/// <summary>
	/// Both callbacks get the roster number, then the main player's uniqueID, then the sub player's
	/// uniqueID.
	/// </summary>
	Action<int,int,int>	PositionChangeAction;
	Action<int,int,int>	PlayerChangeAction;
	
	FrontCardItem[]		frontCard = new FrontCardItem[2];
	BackCardItem[]		backCard = new BackCardItem[2];
	PlayerBase[]		player = new PlayerBase[2];

	int rosterNo;

	void Awake()
	{
		UIUtil.SetLabel(label[0], 921015);
		UIUtil.SetLabel(label[1], 921016);
	}

	public void Apply(int _rosterNo, PlayerDetailBoxUI.SetInfo setInfo, Action<int,int,int> positionchange, Action<int,int,int> playerchange)
	{
		player[0] = setInfo.mainPlayer;
		player[1] = setInfo.subPlayer;
		rosterNo = _rosterNo;
		DetailStateUI1.Apply(setInfo.mainPlayer, setInfo.isMyMain, setInfo.detailButton);
		DetailStateUI2.Apply(setInfo.subPlayer, setInfo.isMySub, setInfo.detailButton);
		uiStatCompare.Apply(setInfo.mainPlayer, setInfo.subPlayer, setInfo.mainPlayer.isPitcher && setInfo.subPlayer.isPitcher);
		PositionChangeAction = positionchange;
		PlayerChangeAction = playerchange;
		SetCardInfo(0);
		SetCardInfo(1);
		// Visibility and enabled state are decided separately, so a non-pitcher pair can show a
		// disabled button.
		UIUtil.SetActive(button_ChangePosition, IsPositionButtonActive(setInfo.mainPlayer, setInfo.subPlayer));
		UIUtil.SetButtonEnable(button_ChangePosition, IsPositionButtonEnable(rosterNo, setInfo.mainPlayer, setInfo.subPlayer));
	}
	
	public void OnPositionChange()
	{
		// Calling this before Apply fails, because the callback and players are still unset.
		PositionChangeAction(rosterNo, player[0].uniqueID, player[1].uniqueID);
	}

	public void OnPlayerChange()
	{
		PlayerChangeAction(rosterNo, player[0].uniqueID, player[1].uniqueID);
	}

	bool IsPositionButtonActive(PlayerBase pb1, PlayerBase pb2)
	{
		if (pb1.isPitcher) return false;
		if (pb2.isPitcher) return false;
		return true;
	}
	
	bool IsPositionButtonEnable(int rosterNo, PlayerBase pb1, PlayerBase pb2)
	{
		if (pb1.batterPosition == pb2.batterPosition) return false;
		Roster r = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
		if (r == null) return false;
		PlayerBase pbTemp;
		// The sub player must be in this roster's batting lineup, or the button stays disabled.
		pbTemp = r.GetLineupBatter(pb2.uniqueID);
		if (pbTemp == null) return false;
		// Checked in both directions, because each player has to be able to play the other's
		// position.
		if (!IsSatisfyPosition(pb1, pb2)) return false;
		if (!IsSatisfyPosition(pb2, pb1)) return false;
		
		return true;
	}

	bool IsSatisfyPosition(PlayerBase main, PlayerBase swap)
	{
		if (main.batterPosition == PlayerPosition.Max) return false;
		if (swap.batterPosition == PlayerPosition.Max) return false;
		// A position other than P needs a stat above zero, so a swap stat of 0 for the main
		// player's position returns false.
		if (main.batterPosition != PlayerPosition.P && swap.GetPositionStat(main.batterPosition) <= 0) return false;
		if (swap.batterPosition != PlayerPosition.P && main.GetPositionStat(swap.batterPosition) <= 0) return false;
		return true;
	}
	
	void SetCardInfo(int index)
	{
		// Index 0 is the main player and 1 is the sub player; a null prefab result just skips its
		// Apply.
		frontCard[index] = UIUtil.GetPrefab<FrontCardItem>(
			RootFrontCard[index],
			Resources.Load<GameObject>(Util.FrontCardPrefabPath),
			false);
		
		if (frontCard[index] != null) frontCard[index].Apply(player[index]);
		
		backCard[index] = UIUtil.GetPrefab<BackCardItem>(
			RootBackCard[index],
			Resources.Load<GameObject>(Util.BackCardPrefabPath),
			false);
		
		if (backCard[index] != null) backCard[index].Apply(player[index]);
	}

}
