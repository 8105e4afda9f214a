using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 순위 박스: the top clubs, a row each, and the player's club's rank.
/// </summary>
public class ClubTopRankBoxUI : UIBase
{
	public class SetInfo
	{
		public List<Club.ClubRank>	lstRanker;
		public int					myClubRank;
		public int					pageNO;
	}

	[SerializeField] private Unit.ScrollViewUI	unit_ScrollView;
	[SerializeField] private UILabel			label_MyClubRank;

	private SetInfo setInfo;

	// static

	public static bool isOpen { get { return MainUI.IsActiveUI(UI.ClubTopRankBoxUI); } }

	/// <summary>
	/// The open box's info, null while it is closed.
	/// </summary>
	public static SetInfo boxSetInfo
	{
		get
		{
			ClubTopRankBoxUI ui = MainUI.GetUI<ClubTopRankBoxUI>(UI.ClubTopRankBoxUI);
			return (ui != null && isOpen) ? ui.setInfo : null;
		}
	}

	/// <summary>
	/// Opens the box and asks for the first page of the ranking.
	/// </summary>
	public static ClubTopRankBoxUI Open()
	{
		ClubTopRankBoxUI ui = MainUI.ActiveUI<ClubTopRankBoxUI>(UI.ClubTopRankBoxUI, new UIResc("Prefabs/UI/Club/ClubTopRankBoxUI"), true, false);
		if (ui != null)
		{
			ui.setInfo = new SetInfo();
			ClubInterface.OnTopClubRank(0);
		}
		return ui;
	}

	public static void RefreshBox(SetInfo setInfo)
	{
		ClubTopRankBoxUI ui = MainUI.GetUI<ClubTopRankBoxUI>(UI.ClubTopRankBoxUI);
		if (ui != null && setInfo != null)
			ui.Apply(setInfo);
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubTopRankBoxUI>(UI.ClubTopRankBoxUI);
	}

	// overrides

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public void Apply(SetInfo setInfo)
	{
		this.setInfo = setInfo;

		if (unit_ScrollView != null)
		{
			unit_ScrollView.RemoveAll();
			for (int i = 0; setInfo.lstRanker != null && i < setInfo.lstRanker.Count; ++i)
			{
				ClubTopRankItemUI item = unit_ScrollView.AddItem<ClubTopRankItemUI>();
				if (item != null)
					item.Apply(setInfo.lstRanker[i]);
			}
		}

		if (label_MyClubRank != null)
			UIUtil.SetLabel(label_MyClubRank, 0 < setInfo.myClubRank ? setInfo.myClubRank.ToString() : "-", null);
	}
}
