using UnityEngine;
using System;
using System.Collections.Generic;
using Match;
using MatchPlayerChange;

/// <summary>
/// 교체에 사용하는 UI 통합 관리 클래스
/// </summary>
public class MatchPlayerChangeUI : UIBase, IGameStateUI
{
	/// <summary>
	/// 교체창 상태 리스트, enum 순서 안바뀌게 조심
	/// </summary>
	public enum PopupState
	{
		None, // 아무것도 없음
		Notifying, // 일정 시간동안 알림주기
		Waiting, // 타이머 줄어들지 않음
		Changing, // 교체 창 보여줌
	}

	#region UI
	/// <summary>
	/// 알림창 UI
	/// </summary>
	[SerializeField] public Notifying notifyUI;

	/// <summary>
	/// 대기창 UI
	/// </summary>
	[SerializeField] public Waiting waitingUI;

	/// <summary>
	/// 교체창 UI
	/// </summary>
	[SerializeField] public MatchChangePlayerChangingUI changeUI;
	#endregion

	#region member variable
	/// <summary>
	/// 현재 정보 창의 상태
	/// </summary>
	TStateManager<PopupState> stateMgr { get; set; }

	/// <summary>
	/// 팝업 종료 액션
	/// </summary>
	public Action onClose { get; set; }

	/// <summary>
	/// 교체가 완료 될 때마다 호출 됨
	/// </summary>
	public Action<List<ChangeData>> onChangeCompelte { get; set; }

	Match.GameManager gameMgr { 
		get { return Match.Instance.gameMgr; }
	}
	#endregion

	public override void Init()
	{
		base.Init();

		// 상태 추가
		stateMgr = new TStateManager<PopupState>();
		// Notifying and Waiting are built here with this popup as owner, replacing any serialized
		// value; only changeUI comes from the inspector.
		this.notifyUI = new Notifying(this);
		this.waitingUI = new Waiting(this);

		stateMgr.Initialize();

		stateMgr.Add(PopupState.Notifying, this.notifyUI);
		stateMgr.Add(PopupState.Waiting, this.waitingUI);
		stateMgr.Add(PopupState.Changing, changeUI);

		// 교체창 콜백 추가
		if (changeUI != null)
		{
			// Cancel goes through OnClose, so while the opponent is paused it drops to Waiting
			// rather than closing the popup.
			changeUI.onChangeCancel = OnClose;
			changeUI.onChangeCompelte = OnChangeComplete;
		}
	}

	/// <summary>
	/// 응답 및 닫기
	/// </summary>
	/// <returns></returns>
	public override bool Shuts()
	{
		if (stateMgr != null)
		{
			// Reports the request as handled whenever Init has run, but the swap screen is left
			// open; it closes through its own cancel callback instead.
			if (stateMgr.currentState != PopupState.Changing)
			{
				// 다른 창은 닫기만 한다.
				OnClose();
			}

			// 응답을 했으면
			return true;
		}

		return false;
	}

	#region Call Function
	/// <summary>
	/// 팝업의 현재 상태를 바꾼다.
	/// </summary>
	/// <param name="state"></param>
	public void ChangeState(PopupState state)
	{
		if (stateMgr == null)
		{
			return;
		}

		// The swap screen is visible only in Changing, and it is toggled before the state
		// switches.
		changeUI.SetActive(state == PopupState.Changing);
		
		stateMgr.ChangeState(state);
	}


	/// <summary>
	/// 창을 열 때 호출 됨
	/// </summary>
	public void OnOpen()
	{
		// 창 열림
		SetActive(true);

		// 일시정지
		if (gameMgr.gameInfo.isMyPause)
		{
			// My own pause is checked first, so it wins when both sides are paused.
			ChangeState(PopupState.Changing);
		}
		else if (gameMgr.gameInfo.isOtherPause)
		{
			ChangeState(PopupState.Notifying);
		}
		else
		{
			ChangeState(PopupState.Waiting);
		}
	}

	/// <summary>
	/// 창을 닫을 때 호출 됨
	/// </summary>
	public void OnClose()
	{
		// 상대방이 일시 정지 중이면
		if (gameMgr.gameInfo.isOtherPause)
		{
			// 다른 아무것도 안하는 창으로 만들어준다.
			ChangeState(PopupState.Waiting);
		}
		else
		{
			// 교체창을 끝낸다.
			if (stateMgr != null)
				stateMgr.ChangeState(PopupState.None);

			SetActive(false);

			// 액션이 존재 하면
			if (onClose != null)
				onClose();
		}
	}

	/// <summary>
	/// 교체가 완료 되었을 때
	/// </summary>
	/// <param name="lstDatas"></param>
	public void OnChangeComplete(List<ChangeData> lstDatas) 
    {
		gameMgr.gameInterface.OnPlayerChange(lstDatas);
    }
	#endregion

	#region IGameStateUI 구현
	/// <summary>
	/// 게임 상태가 진입할 때 호출
	/// </summary>
	/// <param name="state"></param>
	public void OnEnter(StateType state)
	{
		// 창 보여줌
		this.SetActive(state);

		// 활성화 되지 않았으면 아무것도 하지 않는다.
		if (!isActive) return;

		// 수동 게임이면 교체창을 바로 보여준다.
		if (gameMgr.isManualGame)
		{
			OnOpen();
		}
		else // 그렇지 않으면 별다른 액션이 없어야 한다.
		{
			// Non-manual games never reach the swap screen from here.
			ChangeState(PopupState.Waiting);
		}
	}

	/// <summary>
	/// 게임 상태 갱신 될 때 호출
	/// </summary>
	/// <param name="state"></param>
	public void OnUpdate(StateType state) 
	{
		if (stateMgr != null)
		{
			stateMgr.Update();
		}
	}
	
	/// <summary>
	/// 게임 상태가 끝날 때 호출 됨
	/// </summary>
	/// <param name="state"></param>
	public void OnExit(StateType state) 
	{
		if (state == StateType.Pause)
		{
			MessageBoxUI.Close();
			MessageUI.Break();
		}
	}

	/// <summary>
	/// 현재 상태에 따른 UI 변경함
	/// </summary>
	/// <param name="state"></param>
	public void SetActive(StateType state) 
	{
		bool bActive = false;

		// Only the Pause state shows this popup; every other state hides it.
		if (state == StateType.Pause)
			bActive = true;

		this.SetActive(bActive);
	}
	#endregion
}
