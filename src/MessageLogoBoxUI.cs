using UnityEngine;

/// <summary>
/// A confirmation box that shows a team's logo beside its title and message; OK or Cancel closes
/// it, then the callback gets the answer.
/// </summary>
public class MessageLogoBoxUI : UIBase
{
	[SerializeField] Unit.TeamInfoUI	unit_TeamInfo;
	[SerializeField] UILabel			label_Title;
	[SerializeField] UILabel			label_Message;

	dgMsgInvoke onMsg;

	public static MessageLogoBoxUI Open(dgMsgInvoke onMsg, int teamID, string title, string msg)
	{
		MessageLogoBoxUI ui = MainUI.ActiveUI<MessageLogoBoxUI>(UI.MessageLogoBox, new UIResc("MessageLogoBoxUI"));
		if (ui != null)
			ui.Apply(onMsg, teamID, title, msg);
		return ui;
	}

	void Apply(dgMsgInvoke onMsg, int teamID, string title, string msg)
	{
		this.onMsg = onMsg;

		if (unit_TeamInfo != null)
			unit_TeamInfo.SetTeamSymbolFromTeamID(teamID);
		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Answer(MsgID.Ok);
	}

	public void OnClickCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Answer(MsgID.Cancel);
	}

	public override bool Shuts()
	{
		Answer(MsgID.Cancel);
		return true;
	}

	void Answer(MsgID id)
	{
		// The box closes first, so the callback may open the next one.
		dgMsgInvoke invoke = onMsg;
		onMsg = null;
		SetActive(false);
		if (invoke != null)
			invoke(id);
	}
}
