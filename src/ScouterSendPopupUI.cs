using UnityEngine;

/// <summary>
/// Asks before a scouter is sent: shows the chosen scouter with its overall range and the cost,
/// lets the options be chosen, and answers Ok or Cancel to the caller.
/// </summary>
public class ScouterSendPopupUI : UIBase
{
	[SerializeField] UILabel label_Title = null;
	[SerializeField] UILabel label_Overall = null;
	[SerializeField] UILabel label_Cost = null;

	dgMsgInvoke onMsg;

	ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

	public static ScouterSendPopupUI Open(dgMsgInvoke onMsg)
	{
		ScouterSendPopupUI ui = MainUI.ActiveUI<ScouterSendPopupUI>(UI.ScouterSendPopupUI, new UIResc("UI/PlayerRecruitScene/ScouterSendPopupUI"), true, false);
		if (ui != null)
		{
			ui.onMsg = onMsg;
			ui.Apply();
		}
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ScouterSendPopupUI>(UI.ScouterSendPopupUI);
	}

	void Apply()
	{
		UIUtil.SetLabel(label_Title, scoutMgr.GetSelectedScouterName());
		UIUtil.SetLabel(label_Overall, scoutMgr.GetSelectedScouterOverall());
		RefreshCost();
	}

	/// <summary>
	/// The send cost (free during a free event, less the dispatch sale) plus the chosen options.
	/// </summary>
	void RefreshCost()
	{
		int point = 0, cash = 0;
		scoutMgr.CheckSelectedScouterOptionCostAll(ref point, ref cash);
		ManageScoutSendData data = ManageScoutSendTBL.GetData(scoutMgr.selectedScouterIndex);
		if (data != null && scoutMgr.IsActiveSelectedScoutFreeEvent() == false)
		{
			int cost = data.nSendCosts;
			byte sale = scoutMgr.GetSelectedScoutDispatchSale();
			if (0 < sale)
				cost -= (int)((float)cost * (sale / 100f));
			if (data.nCostsKind == 1)
				point += cost;
			else if (data.nCostsKind == 2)
				cash += cost;
		}
		UIUtil.SetLabel(label_Cost, string.Format("{0} / {1}", Manage.Utility.GetMoneyText(point), Manage.Utility.GetMoneyText(cash)));
	}

	/// <summary>
	/// Chooses an option (player, league, division) by its table id; 0 clears it.
	/// </summary>
	public void OnClickOption(int type, int id)
	{
		scoutMgr.SetSelectedScouterOptionStateByType((SCOUTER_OPTION_TYPE)type, id);
		RefreshCost();
	}

	public void OnClickOk()
	{
		Answer(MsgID.Ok);
	}

	public void OnClickCancel()
	{
		Answer(MsgID.Cancel);
	}

	void Answer(MsgID id)
	{
		dgMsgInvoke msg = onMsg;
		onMsg = null;
		Close();
		if (msg != null)
			msg(id);
	}
}
