using UnityEngine;

/// <summary>
/// 클럽 커뮤니티 박스: notices, the chat and the news feed, and who is online.
/// </summary>
public class ClubCommunityBoxUI : UIBase
{
	public class SetInfo
	{
		public int	pageNO;
		public bool	isLastPage;
	}

	[SerializeField] private Unit.ScrollViewUI	unit_ChatList;
	[SerializeField] private UILabel			label_Online;
	[SerializeField] private UIInput			input_Chat;

	public SetInfo setInfo { get; private set; }

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public static ClubCommunityBoxUI Open()
	{
		ClubCommunityBoxUI ui = MainUI.ActiveUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI, new UIResc("Prefabs/UI/Club/ClubCommunityBoxUI"), true, false);
		if (ui != null)
		{
			ui.setInfo = new SetInfo();
			ui.Apply();
			// A notice written while the box is open shows at once.
			RefreshUI.Remove("ClubCommunityBoxUI");
			RefreshUI.Register("ClubCommunityBoxUI", RefreshType.Club_Notice, ui.Apply);
		}
		return ui;
	}

	/// <summary>
	/// The open box's info, null while it is closed.
	/// </summary>
	public static SetInfo GetSetInfo()
	{
		ClubCommunityBoxUI ui = MainUI.GetUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
		return (ui != null && MainUI.IsActiveUI(UI.ClubCommunityBoxUI)) ? ui.setInfo : null;
	}

	public static void RefreshOnline()
	{
		ClubCommunityBoxUI ui = MainUI.GetUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
		if (ui != null)
			ui.ApplyOnline();
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
	}

	public override void Init()
	{
		base.Init();
		if (unit_ChatList != null)
			unit_ChatList.Init();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public void Apply()
	{
		if (unit_ChatList != null)
		{
			unit_ChatList.RemoveAll();
			// The notices first, then the chat.
			Club.Board notice = clubMgr.community != null ? clubMgr.community.notice : null;
			for (int i = 0; notice != null && i < notice.Count; ++i)
			{
				ClubChatItemUI item = unit_ChatList.AddItem<ClubChatItemUI>();
				if (item != null)
					item.Apply(notice[i]);
			}
			Club.Board chatting = clubMgr.community != null ? clubMgr.community.chatting : null;
			for (int i = 0; chatting != null && i < chatting.Count; ++i)
			{
				ClubChatItemUI item = unit_ChatList.AddItem<ClubChatItemUI>();
				if (item != null)
					item.Apply(chatting[i]);
			}
		}
		ApplyOnline();
	}

	public void ApplyOnline()
	{
		Club.Users members = clubMgr.members;
		int online = 0;
		for (int i = 0; members != null && i < members.length; ++i)
		{
			if (members[i].isLogin)
				++online;
		}

		if (label_Online != null)
			UIUtil.SetLabel(label_Online, online.ToString(), null);
	}

	/// <summary>
	/// 공지 쓰기: the input's text as the club's next notice.
	/// </summary>
	public void OnClickNotice()
	{
		string desc = input_Chat != null ? input_Chat.value : null;
		if (string.IsNullOrEmpty(desc))
			return;

		ClubInterface.OnWriteNotice(clubMgr.community.notice.Count, desc);
		input_Chat.value = string.Empty;
	}

	/// <summary>
	/// 수다방 글쓰기.
	/// </summary>
	public void OnClickSend()
	{
		string desc = input_Chat != null ? input_Chat.value : null;
		if (string.IsNullOrEmpty(desc))
			return;

		ClubInterface.OnWriteLiveTalk(desc);
		input_Chat.value = string.Empty;
	}
}
