/*
 * Popup showing a match invitation with the inviter's name, team logo and team color, opened and
 * filled through Open and Apply. Accept and Cancel pass the answer to onConfirm and then hide the
 * popup, while OnClose and Shuts only hide it.
 */
using System;
using Manage;
using UnityEngine;

public class FriendMatchAcceptBoxUI : UIBase
{
	[SerializeField]
	private UILabel[] label = new UILabel[2];
	
	[SerializeField]
	private UILabel label_invite;

	[SerializeField]
	private UISprite sprite_logo;

	[SerializeField]
	private UISprite sprite_teamcolor;

	/// <summary>
	/// Called by OnAccept and OnCancel without a null check, so the caller must assign it after
	/// Open.
	/// </summary>
	public Action<bool> onConfirm;

	public static FriendMatchAcceptBoxUI Open(string name, int TeamNo)
	{
		FriendMatchAcceptBoxUI ui = MainUI.ActiveUI<FriendMatchAcceptBoxUI>(UI.FriendMatchAcceptBoxUI, new UIResc("UI/POPUP/POPUP_FriendApplicationAcceptanceUI"));
	
		if (ui != null)
		{
			ui.Apply(name, TeamNo);
		}
	
		return ui;
	}

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label[0], 912214);
		UIUtil.SetLabel(label[1], 912215);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	private void Apply(string name, int TeamNo)
	{
		UIUtil.SetLabel(label_invite, Utility.GetStringFormat(912216, new object[] { name }));
		TeamListData data = TeamListTBL.GetData(TeamNo);
		// The logo is set only when TeamListTBL has a row for TeamNo, while the color below is set
		// either way.
		if (data != null)
		{
			UIUtil.SetSprite(Utility.GetTeamSymbolAtlas_64(sprite_logo), data.teamLogo_Temp01, true);
		}

		sprite_teamcolor.color = Utility.GetTeamSymbolColor(Utility.GetTeamNoFromTeamID(TeamNo));
	}

	public void OnClose()
	{
		SetActive(false);
	}

	public void OnCancel()
	{
		onConfirm(false);
		SetActive(false);
	}

	public void OnAccept()
	{
		onConfirm(true);
		SetActive(false);
	}
}
