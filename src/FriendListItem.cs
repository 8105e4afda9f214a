using System;
using UnityEngine;

/// <summary>
/// One row of the accepted friends list: point gifts to send and receive, a club invite, a
/// practice match and the friend's lineup. Rows come from a pool, so Apply resets every part.
/// </summary>
public class FriendListItem : UIDragScrollView
{
#pragma warning disable 0649
	[SerializeField] private UILabel label_name;
	[SerializeField] private UISprite sprite_logo;
	[SerializeField] private UISprite sprite_teamColor;
	[SerializeField] private UIButton btn_Send;
	[SerializeField] private UIButton btn_Receive;
#pragma warning restore 0649

	public Action<int> match;

	public Action<FriendData> onSend;

	public Action<FriendData> onReceive;

	public Action<FriendData> onInvite;

	public Action<int, byte, bool> onUserLineupView;

	private FriendData data;

	public void Apply(FriendData _data)
	{
		this.data = _data;
		UIUtil.SetLabel(this.label_name, this.data.friendName, null);
		TeamListData teamData = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(this.data.friendTeamNo));
		if (teamData != null)
		{
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(this.sprite_logo), teamData.teamLogo_Temp01, true);
		}
		this.sprite_teamColor.color = Manage.Utility.GetTeamSymbolColor((byte)this.data.friendTeamNo);
		this.Refresh();
	}

	/// <summary>
	/// The gift buttons follow the friend's send and receive states.
	/// </summary>
	public void Refresh()
	{
		if (this.data == null)
		{
			return;
		}
		this.btn_Send.isEnabled = this.data.isSendOK;
		this.btn_Receive.isEnabled = this.data.isRecvOK;
	}

	public void OnSend()
	{
		this.onSend(this.data);
	}

	public void OnReceive()
	{
		this.onReceive(this.data);
	}

	public void OnInvite()
	{
		this.onInvite(this.data);
	}

	public void OnMatch()
	{
		this.match(this.data.friendIndex);
	}

	public void OnUserLineupView()
	{
		if (this.onUserLineupView != null)
		{
			this.onUserLineupView(this.data.friendIndex, this.data.friendDivision, true);
		}
	}
}
