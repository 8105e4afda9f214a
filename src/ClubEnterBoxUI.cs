using UnityEngine;

/// <summary>
/// 클럽 가입 신청 박스: the club's card and a line to introduce oneself, sent with the request.
/// </summary>
public class ClubEnterBoxUI : UIBase
{
	public class SetInfo
	{
		public Club.ClubBase clubBase;

		public SetInfo(Club.ClubBase clubBase)
		{
			this.clubBase = clubBase;
		}
	}

	[SerializeField] private ClubBoxBaseFrameUI	frame_BoxUI;
	[SerializeField] private ClubCardUI			unit_ClubCard;
	[SerializeField] private UIInput			input_Introduce;

	public SetInfo setInfo { get; private set; }

	// static

	public static ClubEnterBoxUI Open(SetInfo setInfo)
	{
		ClubEnterBoxUI ui = MainUI.ActiveUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI, new UIResc("Prefabs/UI/Club/ClubEnterBoxUI"), true, false);
		if (ui != null)
			ui.Apply(setInfo);
		return ui;
	}

	public static void Close()
	{
		ClubEnterBoxUI ui = MainUI.GetUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI);
		if (ui != null)
			ui.OnClose();
	}

	// overrides

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	// implements

	public void Apply(SetInfo setInfo)
	{
		if (setInfo == null || setInfo.clubBase == null)
			return;

		this.setInfo = setInfo;

		if (frame_BoxUI != null)
		{
			frame_BoxUI.SetTitle(setInfo.clubBase.clubName);
			frame_BoxUI.SetOKButtonName(970041);		//가입 신청
			frame_BoxUI.SetCancelButtonName(900082);	//취소하기
			frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
		}

		if (unit_ClubCard != null)
			unit_ClubCard.Apply(setInfo.clubBase);

		if (input_Introduce != null)
			input_Introduce.value = string.Empty;
	}

	/// <summary>
	/// 가입 신청: the box stays open until the server answers (E_CLUB_JOIN_FINISH closes it).
	/// </summary>
	public void OnClickOK()
	{
		if (setInfo == null || setInfo.clubBase == null)
			return;

		string introduce = input_Introduce != null ? input_Introduce.value : string.Empty;
		ClubInterface.OnClubEnter(setInfo.clubBase.clubKey, introduce ?? string.Empty);
	}

	public void OnClickCancel()
	{
		OnClose();
	}

	public void OnClose()
	{
		setInfo = null;
		MainUI.InactiveUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI);
	}
}
