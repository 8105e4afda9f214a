using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipmentEquipSelectStepUI : UIBase , IState
{
	public dgOnUIEvent onOnEquip; 							// 장비 장착
	public dgOnUIEvent onUnEquip; 							// 장비 장착 해제
	public dgOnUIEvent onEquipDelete;						// 장비 삭제
	public System.Action<PlayerEquipManage.StepType>onChangeStep;		// 스텝 변경
	public System.Action<EquipBase>	onSelectEquip; 						// 장비 선택 리스트
	public System.Action<int> onSelectPlayerEquip; 							// 장착 슬롯 선택
	public System.Action onEquipExpUp;					// 장비 강화
	public System.Action onEquipTranscend;				// 장비 초월
	public System.Action onEquipDetail;					// 장비 상세 보기
	public System.Action onEquipCancel;					// 장비 상세 보기 종료

	public EquipmentEquipSelectPlayerInfoUI	uiPlayerInfo; 				// 플레이어 정보
	public EquipmentEquipSelectEquipListUI	uiEquipList; 				// 장비 리스트
	public EquipSetOnOffUI					uiSetOnOff; 				// 세트 효과 on off

	private bool							isSetEquip;					// 세트 장비 여부
	private bool							isSetOn;					// 세트 on/off

	[SerializeField] private UIButtonEx 	buttonEx_OnShopMove;		// 장비강화재료 구매 바로가기
	[SerializeField] private UIButtonEx 	buttonEx_UnEquip;			// 장비 장착 해제
	[SerializeField] private UIButtonEx 	buttonEx_EquipDelete;		// 장비 삭제
	[SerializeField] private UIButtonEx 	buttonEx_OnEquip;			// 장비 장착

	public dgOnUIEvent						onEnterEvent;

	#region unity 기본함수

	public override void Init()
	{
		base.Init();
		if (uiPlayerInfo != null)
		{
			uiPlayerInfo.onEquipExpUp		= OnEquipExpUp;			// 장비 강화
			uiPlayerInfo.onEquipTranscend	= OnEquipTranscend;		// 장비 초월
		}

		if( uiEquipList != null )
		{
			uiEquipList.Init();
			uiEquipList.onEquipSelect		= OnSelectEquip; 		// 장비 선택 리스트
		}


		if( uiPlayerInfo != null )
		{
			uiPlayerInfo.onUnEquip = UnEquip;
			uiPlayerInfo.Init();
			uiPlayerInfo.onPlayerEquip		= OnSelectPlayerEquip; 	// 플레이어 장비 슬롯 클릭
			uiPlayerInfo.onEquipDetail		= OnEquipDetail;
			uiPlayerInfo.onEquipCancel		= OnEquipCancel;
		}

		if( uiSetOnOff !=  null )
		{
			uiSetOnOff.Init();
			// The set toggle starts off, but only when uiSetOnOff is assigned; otherwise it keeps
			// its field default.
			OnSetOnOff(false);
		}
		SetStaticUI();
	}

	void SetStaticUI()
	{
		// 강화재료가 부족 합니다.
		UIUtil.SetLabel( transform , "Label1" , 929132 );
		UIUtil.SetLabel( transform , "Label2" , 929133 );
		// 구매하러 가기
		UIUtil.SetLabel( transform , "Label3" , 929134 );
		UIUtil.SetLabel( transform , "Label4" , 929135 );
		UIUtil.SetButton(buttonEx_OnShopMove, true, 925257);
	}

	#endregion

	#region Apply

	// 카드 선택
	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		// uiPlayerInfo and uiEquipList are used without null checks here, unlike in
		// ApplyPlayerInfo and ApplyEquipList.
		uiPlayerInfo.SetSelected(setInfo);

		uiEquipList.SetSelected(setInfo);

		// The unequip button appears only for an equip-mode item; equip and delete stay disabled
		// without EQ data.
		UIUtil.SetButton(buttonEx_UnEquip		, setInfo.isEquipModeItem );

		UIUtil.SetButtonEnable(buttonEx_OnEquip	,setInfo.isEQData);

		UIUtil.SetButtonEnable(buttonEx_EquipDelete	,setInfo.isEQData);

		ApplySetOnOff(setInfo);
	}

	public void Apply(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
	{
		uiEquipList.OnCloseBox();
		ApplyPlayerInfo(setInfo);
		ApplyEquipList(setInfo,lstData);
		// SetSelected already applies the set state, so it runs after the player info and list are
		// filled.
		SetSelected(setInfo);
		ApplySetOnOff(setInfo);
	}

	public void ApplyPlayerInfo(PlayerEquipManage.SetInfo setInfo)
	{
		if( uiPlayerInfo != null )
			uiPlayerInfo.Apply(setInfo);
	}

	public void ApplyEquipList(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
	{
		// The shop shortcut is shown again on every list refresh.
		UIUtil.SetActive(buttonEx_OnShopMove, true );
		if( uiEquipList != null )
			uiEquipList.Apply( setInfo , lstData);

	}

	public void ApplySetOnOff(PlayerEquipManage.SetInfo setInfo )
	{
		isSetEquip = setInfo.isSetEquip;
		// uiSetOnOff is used here without a null check, so it must be assigned before any Apply or
		// SetSelected call.
		uiSetOnOff.Apply(setInfo.selPlayer);
		// The set toggle stays on only while the selection is still set equipment; any selection
		// without a set turns it off, and it does not come back on by itself later.
		OnSetOnOff(isSetEquip && isSetOn);
	}

	public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
	{
		ApplyPlayerInfo(setInfo);
		uiEquipList.RefreshSort(setInfo);
	}

	public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
	{
		ApplyPlayerInfo(setInfo);
		uiEquipList.RefreshFilter(setInfo);
	}

	#endregion

	#region 버튼 이벤트

	// 장비 리스트 선택
	void OnSelectEquip(EquipBase eqListData)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if( onSelectEquip != null )
			onSelectEquip(eqListData);
	}

	// 장비(카드) 슬롯 선택
	void OnSelectPlayerEquip(int itemID)
	{
		// No click sound here, unlike the other button handlers.
		if (onSelectPlayerEquip != null)
		{
			onSelectPlayerEquip(itemID);
		}
	}

	// 장비 강화
	void OnEquipExpUp()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onEquipExpUp != null)
		{
			onEquipExpUp();
		}
	}

	// 장비 초월
	void OnEquipTranscend()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onEquipTranscend != null)
		{
			onEquipTranscend();
		}
	}

	// 장비 상세 보기
	void OnEquipDetail()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onEquipDetail != null)
		{
			onEquipDetail();
		}
	}

	// 장비 상세 정보 가리기
	void OnEquipCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onEquipCancel != null)
		{
			onEquipCancel();
		}
	}

	// 장비 구매 바로가기
	public void OnShopMove()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ShopPopUp.Open(3, 1);												// 장비강화재료 구매 Open
	}

	// 장비 장착
	public void OnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onOnEquip != null)
		{
			onOnEquip();
		}
	}

	// 장비 장착 해제
	public void UnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onUnEquip != null)
		{
			onUnEquip();
		}
	}

	// 장비 삭제
	public void OnClickDelete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(onEquipDelete != null)
		{
			onEquipDelete();
		}
	}

	// 장비리스트로 돌아가기
	public void OnClickChangeStep()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(onChangeStep != null)
		{
			onChangeStep(PlayerEquipManage.StepType.PlayerSelect);
		}
	}

	// 세트장착 On/Off
	public void OnClickSetOnOff()
	{
		//비활성화 상태인 클릭 됨
		if(isSetEquip == false)											//설명이 나옴.
		{
			MessageUI.Active( 932126 , 1.5f , true , false , null );
			return;
		}

		OnSetOnOff(!isSetOn);
	}

	// 카드 세트 옵션
	public void OnSetDetailOn()
	{
		if( uiSetOnOff != null )
			uiSetOnOff.OnSetDetailOn();
	}

	public void OnSetDetailOff()
	{
		if( uiSetOnOff != null )
			uiSetOnOff.OnSetDetailOff();
	}

	#endregion

	private void OnSetOnOff(bool bActive)
	{
		isSetOn = bActive;
	}

	public void Enter()
	{
		// The screen is made active before onEnterEvent fires, so handlers see it shown.
		SetActive(true);
		if( onEnterEvent != null )
			onEnterEvent();
	}

	/// <summary>
	/// IState requires this method; it has nothing to do each frame.
	/// </summary>
	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}
}
