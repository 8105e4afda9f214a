using System;
using UnityEngine;

//=============================================================================
// ClubWarBaseInfoUI class
//=============================================================================
public class ClubWarBaseInfoUI : UIBase
{
	#region delegate

	public  Action<int>   onClickTap { get; set; }

	#endregion // delegate

	#region variable

	//Interface Parameter
	[SerializeField] Unit.StringUIs stringUIs;

	[SerializeField] GameObject go_MainGroup;		// 전체 정보 영역
	[SerializeField] UIToggle[] toggle;
	
	// UIs
	[SerializeField] UILabel label_RemainTime;

	//Control
	ExpireTimer remainTime;		// 클럽 정산 남은 시간
	ClubWarBoxUI.Type currTab;	// 탭 전환
	bool isOpenedClubWar;

	ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	#endregion // variable

	#region override function

	public override void Init()
	{
		base.Init();

		remainTime = new ExpireTimer();
		currTab = ClubWarBoxUI.Type.ClubRank;

		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	// FrameUpdate
	public void	Update()
	{
		// Nothing runs until Apply has seen an open club war, and it stops for good once the timer
		// expires, so the expiry branch below fires only once.
		if( isOpenedClubWar == false ) return;

		if( remainTime.isExpire == false )
		{
			SetClubWarTime();
		}
		else
		{
			// 클럽 클럽 기간 종료 메시지 출력
			isOpenedClubWar = false;
			// The reward state is reset before the notice and the scene change, so the stored info
			// is already updated when the main menu loads.
			clubMgr.clubWarInfo.warBaseInfo.SetRewardState(0);
			MessageBoxUI.Open( MsgType.Ok, 970568, null,NotiType.Notification );// "클럽 공성전 기간이 종료되었습니다."
			AppScene.Load( SceneType.MainMenuScene, true );
		}
	}

	#endregion // override function

	#region my function

	// Server Response
	public void		Apply( Club.ClubWarBaseInfo info )
	{
		if( info == null ) return;

		isOpenedClubWar = info.IsOpenedClubWar();

		UIUtil.SetActive( go_MainGroup, isOpenedClubWar );
		// When the war is closed, the tab and timer are left as they were. Update also stays idle.
		if( isOpenedClubWar == false ) return;

		// 기본 정보 : 탭, 정산 시간
		currTab = ClubWarBoxUI.Type.ClubRank;
		// Apply always resets to the club rank tab. Because currTab is set first, the click
		// handler for that tab will not fire onClickTap again.
		SetToggle((int)currTab );	// 2. 버튼 선택
		remainTime = info.closeTime;
		SetClubWarTime();			
	}

	public void		SetToggle( int tab )
	{
		// Tab values are 1-based: tab N selects toggle[N-1], and 0 selects nothing. A value above
		// toggle.Length is ignored, but a negative one is not caught by this check.
		if( 0 != tab && toggle.Length >= tab )
		{
			toggle[tab-1].value = true;
		}
	}

	// 고정 문구 polish
	void	StaticUIs()
	{
		Unit.StringUIs.SetLabel( stringUIs, 0, 970508 );	// 클럽 순위
		Unit.StringUIs.SetLabel( stringUIs, 1, 970509 );	// 길드원 순위
		Unit.StringUIs.SetLabel( stringUIs, 2, 970510 );		// 전투 보상 정보
		Unit.StringUIs.SetLabel( stringUIs, 3, 970511 );	// 드랍되는 특수 아이템으로 길드원들의 문장을 자유롭게 변경할 수 있습니다.
	}

	// 분 데이터를 일 시 분으로 구성
	void	SetClubWarTime()
	{
		// An expired timer blanks the label instead of showing zero time.
		if( remainTime.isExpire )
		{
			UIUtil.SetLabel( label_RemainTime, "" );
			return;
		}

		// Only the two largest nonzero units are shown. For example, 2 days 5 hours 30 minutes
		// shows days and hours, 3 hours 10 minutes shows hours and minutes, and under one minute
		// shows a fixed text.
		if( remainTime.days < 1 )
		{
			if( remainTime.hours < 1 )
			{
				if( remainTime.minutes < 1 )
				{
					// 1분 미만 남음
					UIUtil.SetLabel( label_RemainTime, 970538 );
				}
				else
				{
					// 00분 00초 남음
					UIUtil.SetLabel( label_RemainTime, Manage.Utility.GetStringFormat( 936419, remainTime.minutes, remainTime.seconds ) );
				}
			}
			else
			{
				// 00시 00분 남음
				UIUtil.SetLabel( label_RemainTime, Manage.Utility.GetStringFormat( 936418, remainTime.hours, remainTime.minutes ) );
			}
		}
		else
		{
			// 00일 00시 남음
			UIUtil.SetLabel( label_RemainTime, Manage.Utility.GetStringFormat( 936411, remainTime.days, remainTime.hours ) );
		}
	}

	//-------------------------------------------------------------
	// 클럽 랭킹 정보 출력
	//-------------------------------------------------------------
	public void OnClick_ClubRanking()
	{
		// Clicking the tab that is already active does not fire onClickTap again.
		if( currTab == ClubWarBoxUI.Type.ClubRank )
		{
			return;
		}

		currTab = ClubWarBoxUI.Type.ClubRank;
		if( onClickTap != null ) 
		{
			onClickTap((int)currTab );
		}
	}

	//-------------------------------------------------------------
	// 플레이어 랭킹 정보 출력
	//-------------------------------------------------------------
	public void OnClick_ContributionRanking()
	{
		if( currTab == ClubWarBoxUI.Type.ContributionRank )
		{
			return;
		}
		
		currTab = ClubWarBoxUI.Type.ContributionRank;
		if( onClickTap != null ) 
		{
			onClickTap((int)currTab );
		}
	}

	public void OnClick_RewardInfo()
	{
		if( currTab == ClubWarBoxUI.Type.RewardInfo )
		{
			return;
		}
		
		currTab = ClubWarBoxUI.Type.RewardInfo;
		if( onClickTap != null ) 
		{
			onClickTap((int)currTab );
		}
	}
	#endregion // my function

}
