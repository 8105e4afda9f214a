using UnityEngine;

/// <summary>
/// 클럽 생성 박스. One box frame with a panel per state: the main form (name, introduction, join
/// and access type), the background choice, and the result once the club exists.
/// </summary>
public class ClubCreateBoxUI : UIBase
{
	public enum State
	{
		CreateMain = 0,
		BackSkin,
		Result,
		Max
	}

	/// <summary>
	/// A panel of the box. OnEnter sets up the panel and the frame's title and buttons; Adjust
	/// writes the panel's edits into setInfo; OnExit runs when the box leaves the panel.
	/// </summary>
	public interface IState
	{
		void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref SetInfo setInfo);
		void OnExit(ref SetInfo setInfo);
		void Adjust(ref SetInfo setInfo);
	}

	public class SetInfo
	{
		public Club.ClubBase	clubBase;
		public State			state;
	}

	[SerializeField] private ClubBoxBaseFrameUI			frame_BoxUI;
	[SerializeField] private ClubCreateBoxMainUI		ui_Main;
	[SerializeField] private ClubCreateBoxBackSkinUI	ui_BackSkin;
	[SerializeField] private ClubCreateBoxResultUI		ui_Result;

	public SetInfo	setInfo		{ get; private set; }
	public State	curState	{ get; private set; }

	// static

	public static ClubCreateBoxUI Open(SetInfo setInfo)
	{
		ClubCreateBoxUI ui = MainUI.ActiveUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI, new UIResc("Prefabs/UI/Club/ClubCreateBoxUI"), true, false);
		if (ui != null)
			ui.Apply(setInfo);
		return ui;
	}

	/// <summary>
	/// With isAdjust the current panel's edits are kept before the box moves on.
	/// </summary>
	public static void Change(State state, bool isAdjust)
	{
		ClubCreateBoxUI ui = MainUI.GetUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
		if (ui != null)
			ui.ChangeState(state, isAdjust);
	}

	public static void Close()
	{
		ClubCreateBoxUI ui = MainUI.GetUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
		if (ui != null)
			ui.OnClose();
	}

	// overrides

	public override void Init()
	{
		base.Init();

		if (ui_Main != null)		ui_Main.Init();
		if (ui_BackSkin != null)	ui_BackSkin.Init();
		if (ui_Result != null)		ui_Result.Init();
	}

	public override bool Shuts()
	{
		OnClickCancel();
		return true;
	}

	// implements

	public void Apply(SetInfo setInfo)
	{
		if (setInfo == null)
			return;

		this.setInfo = setInfo;
		if (this.setInfo.clubBase == null)
			this.setInfo.clubBase = new Club.ClubBase();

		curState = State.Max;
		if (ui_Main != null)
			ui_Main.Reset();

		ChangeState(setInfo.state, false);
	}

	public void ChangeState(State state, bool isAdjust)
	{
		SetInfo info = setInfo;
		if (info == null)
			return;

		IState current = GetState(curState);
		if (current != null)
		{
			if (isAdjust)
				current.Adjust(ref info);
			current.OnExit(ref info);
		}

		curState = state;
		info.state = state;

		for (State type = State.CreateMain; type < State.Max; ++type)
		{
			UIBase panel = GetState(type) as UIBase;
			if (panel != null)
				UIUtil.SetActive(panel.gameObject, type == state);
		}

		IState next = GetState(state);
		if (next != null)
			next.OnEnter(ref frame_BoxUI, ref info);
	}

	/// <summary>
	/// 확인: the main form asks the server to create the club (an empty name is refused here), the
	/// background choice goes back to the form, and the result enters the new club.
	/// </summary>
	public void OnClickOK()
	{
		SetInfo info = setInfo;
		if (info == null)
			return;

		switch (curState)
		{
			case State.CreateMain:
				{
					ui_Main.Adjust(ref info);
					if (string.IsNullOrEmpty(info.clubBase.clubName) || string.IsNullOrEmpty(info.clubBase.clubName.Trim()))
					{
						MessageUI.Active(970159, -1f, true, false, null, true);		// 클럽명을 입력해 주세요
						return;
					}
					ClubInterface.OnClubCreate(info.clubBase);
				}
				break;
			case State.BackSkin:
				ChangeState(State.CreateMain, true);
				break;
			case State.Result:
				OnClose();
				ClubInterface.OnEnterCompelte();
				break;
		}
	}

	/// <summary>
	/// 취소: the background choice returns to the form unchanged; the form closes the box; the
	/// result enters the club as OK does, since the club already exists.
	/// </summary>
	public void OnClickCancel()
	{
		switch (curState)
		{
			case State.BackSkin:
				ChangeState(State.CreateMain, false);
				break;
			case State.Result:
				OnClickOK();
				break;
			default:
				OnClose();
				break;
		}
	}

	/// <summary>
	/// 배경 선택 열기.
	/// </summary>
	public void OnClickBackSkin()
	{
		ChangeState(State.BackSkin, true);
	}

	public void OnClose()
	{
		IState current = GetState(curState);
		SetInfo info = setInfo;
		if (current != null && info != null)
			current.OnExit(ref info);

		curState = State.Max;
		MainUI.InactiveUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
	}

	private IState GetState(State state)
	{
		switch (state)
		{
			case State.CreateMain:	return ui_Main;
			case State.BackSkin:	return ui_BackSkin;
			case State.Result:		return ui_Result;
		}
		return null;
	}
}
