/*
 * Enter fetches the start UI and hooks its start, batter and buff callbacks to this sub-scene. It
 * also checks that the stored batter still exists, shows the setup and asks the server for ticket
 * information. Batter and buff choices are written into the home-run manager's game set info and
 * followed by a refresh. Start checks the batter and the ticket count before sending the start
 * request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start sub-scene: pick the batter and the buffs, then ask the server to start a game.
/// </summary>
public class HomerunStartScene : HomerunSubScene
{
	HomerunStartSceneUI homerunStartUI;
	List<PlayerBase> batters;

	public HomerunStartScene(HomerunScene root)
		: base(root, Type.HomerunStart)
	{
	}

	public override void Enter()
	{
		base.Enter();

		// The UI can come back null; the callbacks are then left unset, and Refresh and
		// UpdateTicketInfo do nothing.
		homerunStartUI = sceneUI.ActiveHomerunStartUI();
		if (homerunStartUI != null)
		{
			homerunStartUI.onClickStart = OnClickStart;
			homerunStartUI.onSelectBatter = OnSelectBatter;
			homerunStartUI.onSelectBuff = OnSelectBuff;
		}

		// Until one is picked, the first usable batter bats.
		Homerun.GameSetInfo info = homerunMgr.GetGameSetInfo();
		batters = cardMgr.GetUsableBatters();
		// When the stored batter's card is no longer found, the first usable batter replaces it,
		// or 0 when there are none.
		if (cardMgr.FindCard(info.selectBatterUniqueID) == null)
			info.selectBatterUniqueID = (batters != null && batters.Count > 0) ? batters[0].uniqueID : 0;

		Refresh();
		sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
	}

	public override void Exit()
	{
		homerunStartUI = null;
		sceneUI.InactiveHomerunStartUI();
		base.Exit();
	}

	public override bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		// Back also tells the home-run manager its state is Main before the sub-scene changes.
		sceneMgr.ChangeState(Type.HomerunMain, true);
		return true;
	}

	public void Refresh()
	{
		if (homerunStartUI != null)
			homerunStartUI.Apply(homerunMgr, batters);
	}

	public void UpdateTicketInfo()
	{
		if (homerunStartUI != null)
			homerunStartUI.UpdateTicketInfo(homerunMgr);
	}

	void OnSelectBatter(int uniqueID)
	{
		// An ID with no card is ignored and the stored choice stays as it was.
		if (cardMgr.FindCard(uniqueID) == null)
			return;

		homerunMgr.GetGameSetInfo().selectBatterUniqueID = uniqueID;
		Refresh();
	}

	void OnSelectBuff(int buffType)
	{
		// Only values from 0 to Buff_Time pass, so the cast below never sees a value outside that
		// range.
		if (buffType < 0 || buffType > (int)BuffItemEffectType.Buff_Time)
			return;

		Homerun.GameSetInfo info = homerunMgr.GetGameSetInfo();
		BuffItemEffectType type = (BuffItemEffectType)buffType;
		// The buff is set to the opposite of its current state, so a second tap turns it back.
		info.ActiveBuffItem(type, !info.selectBuffItemInfo.GetBuffItemState(type));
		Refresh();
	}

	void OnClickStart()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// A game needs a batter and a ticket, free or held (the server takes a free one first).
		if (cardMgr.FindCard(homerunMgr.GetSelectBatterUID()) == null)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(914000), Manage.Utility.GetString(914042));
			return;
		}
		// Free and held tickets are added, so 0 free and 1 held still lets the game start; only a
		// total of 0 or less stops it.
		if (homerunMgr.GetBaseInfo().freeTicketCount + Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket) <= 0)
		{
			MessageUI.Active(914044, -1);
			return;
		}

		sceneProtocol.OnSend_R_HOMERUNMODE_START();
	}
}
