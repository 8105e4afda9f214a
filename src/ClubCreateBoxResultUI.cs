using UnityEngine;

/// <summary>
/// 클럽 생성 결과: the new club's card, shown once the club server has been joined.
/// </summary>
public class ClubCreateBoxResultUI : UIBase, ClubCreateBoxUI.IState
{
	[SerializeField] private ClubCardUI				unit_ClubCard;
	[SerializeField] private ClubCreateBoxEffect	unit_Effect;

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		if (boxUI != null)
		{
			boxUI.SetTitle(970022);								//클럽 생성하기
			boxUI.SetOKButtonName(900081);						//확인
			boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.OneButton);
		}

		// The club the server made is the player's own now; its card shows what was sent.
		Club.ClubBase clubBase = clubMgr.clubBase != null && clubMgr.clubBase.isJoin ? clubMgr.clubBase : setInfo.clubBase;
		if (clubBase != null && setInfo.clubBase != null)
		{
			clubBase.clubName		= setInfo.clubBase.clubName;
			clubBase.description	= setInfo.clubBase.description;
			clubBase.emblemKey		= setInfo.clubBase.emblemKey;
			clubBase.joinType		= setInfo.clubBase.joinType;
			clubBase.accessType		= setInfo.clubBase.accessType;
			clubBase.nationNO		= setInfo.clubBase.nationNO;
		}

		if (unit_ClubCard != null)
			unit_ClubCard.Apply(clubBase);

		if (unit_Effect != null && boxUI != null && clubBase != null)
		{
			unit_Effect.Apply(clubBase.emblem, boxUI, this);
			unit_Effect.Step1();
			unit_Effect.Step2();
			unit_Effect.Step3();
		}
	}

	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}

	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
	}
}
