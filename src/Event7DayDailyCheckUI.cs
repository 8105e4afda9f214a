using Net;
using System.Collections.Generic;
using UnityEngine;
using Manage;

////////////////////////////////////////////////////////////////////////////////////////
// 7일 일일 출첵 UI
////////////////////////////////////////////////////////////////////////////////////////
public class Event7DayDailyCheckUI : UIBase
{
    /************************************************************************/
    /* Serialize                                                            */
    /************************************************************************/
    [SerializeField] private Element_Daily[] elements = null;              //[0] = 1일차UI, [1] = 2일차 UI ...
    [SerializeField] private UITexture texture_BG = null;

	[SerializeField] private Unit.ItemUnitUI itemUI	= null;				// 아이템 UI

    [SerializeField] private UILabel label_Title = null;                  // 주간출첵 설명 상단
    [SerializeField] private UILabel label_Guide = null;                  // 주간출첵 설명 하단

    [SerializeField] private UILabel label_LastTitle = null;

    [SerializeField] private UILabel[] label_Day = null;

    [SerializeField] private GameObject go_Animaion = null;
    [SerializeField] private GameObject go_Normal = null;
    // 애니메이션이 있는 오브젝트가 유효할떄 마지막 애니메이션이 끝난 휴 보상UI가 이펙트와함게 열리고 종료되려할때 일일출첵UI의 애니메이션을 그대로 재생시키면서 종료시키는 로직

    //~~~~~이벤트 체크 애니메이션
    private EffectAniCheck aniCheck = null;
    //~~~~~이벤트 체크 애니메이션

    /************************************************************************/
    /* Refers                                                               */
    /************************************************************************/
    private EventDailyData.EventData weeklyData
    {
        get { return Singleton<UserBase>.Inst.eventDailyData.weeklyData; }
    }

	private List<EventGiftData> lstData
	{
		get { return EventGiftTBL.GetWeekEventList(); }
	}

    /************************************************************************/
    /* Override                                                             */
    /************************************************************************/
    public override void Init()
    {
        base.Init();

        UIUtil.SetTexture(texture_BG, Utility.GetEventDaily7DBGTexture());
        SetLabel();

        //~~~~~애니메이션
        if(go_Animaion != null)
        {
            aniCheck = go_Animaion.GetComponent<EffectAniCheck>();
            if (aniCheck != null)
                aniCheck.AddEvent(this, "EndAnimation");
        }
        //~~~~~애니메이션

    }

    private void SetLabel()
    {
        UIUtil.SetLabel(label_Title, Singleton<EventGiftTBL>.Inst.weeklyStringID);
        // weeklyBaseValue is shown with a percent sign appended, so a value of 10 appears as
        // "10%".
        UIUtil.SetLabel(label_LastTitle, Manage.Utility.GetStringFormat(936060, new object[] { GlobalTableInfo.Inst.tbl_bonus.weeklyBaseValue + "%" }));
        UIUtil.SetLabel(label_Guide, 936042);

        // Day labels are numbered from 1, so label_Day[0] shows day 1.
        for (int i = 0; i < label_Day.Length; ++i)
            UIUtil.SetLabel(label_Day[i], Manage.Utility.GetStringFormat(936061, new object[] { (i + 1).ToString() }));
    }

    public override void Clear()
    {
        base.Clear();

        //~~~~~애니메이션
        if (aniCheck != null)
            aniCheck.RemoveEventAll();
        //~~~~~애니메이션
    }

    /// <summary>
    /// Apply.
    /// </summary>
    public void Apply()
    {
        SetElement();
        SetBonusReward();

        // The server is notified only while the weekly attendance notice mark is active, so
        // reopening the screen after the mark clears sends nothing.
        if (Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance_EventWeekly) == true)
        {
            Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_7DAY();
        }
    }

    // 7 일 일일 출첵에 들어가는 각 일자에 맡을 함수를 셋팅해준다.
    private void SetElement()
    {
        if (elements.Length <= 0)
            return;

        for (int i = 0; i < elements.Length; ++i)
        {
            if (elements[i] == null)
                continue;

            // Element i reads table entry i and that entry's first item. The list must have at
            // least as many entries as there are elements, each with at least one item, or the
            // indexing throws.
            elements[i].Init();
            // 유효할때 일일출첵의 값으로 값을설정한다
            elements[i].Apply(lstData[i].lstItem[0].itemUID, lstData[i].lstItem[0].value);

            // 어떤 일자에 해당되는지 알기 위해 값을 셋팅해준다
            elements[i].day = i + 1;
            // 그일자에 Effect 시작을 해야할지 알기 위해 호출될 함수를 넘겨준다
            elements[i].endCheckAnimation = new dgOnUIEvent(OpenBoxUI);

            // 일자에 체크된 상태가 다르는지 셋팅한다
            elements[i].ActiveCheck(lstData[i].attendCount <= weeklyData.attendanceCount);
            elements[i].ActiveCheck_Effect(false);
        }
    }

    // 보너스 출첵 보상을 설정한다
    private void SetBonusReward()
    {
        if (lstData != null && lstData.Count > 0)
        {
            // 보상 이미지 셋팅
            UIUtil.SetActive(go_Animaion, false);
            // The finished bonus graphic appears only when all 7 days are attended. Its animated
            // version stays hidden until Adjust reaches 7.
            UIUtil.SetActive(go_Normal, Singleton<UserBase>.Inst.eventDailyData.weeklyData.attendanceCount == 7);

			itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ));
			itemUI.SetToolTip( null, false );

            // The bonus reward is the first bonus item of the last table entry.
            itemUI.Apply(new ItemUnit(lstData[lstData.Count - 1].lstBonusItem[0].itemUID, lstData[lstData.Count - 1].lstBonusItem[0].value));
        }
    }

    // 출첵 횟수에 맞춰 일일출첵 UI를 갱신하는 부분
    public void Adjust(int attendanceCount)
    {
        // For attendanceCount 4, days 1 to 3 show as checked, day 4 plays its effect, and days 5
        // to 7 stay plain. Day 4 turns checked when its effect ends.
        if (elements != null)
        {
            int i = 0;

            Element_Daily ed;
            Element_Daily[] els = elements;
            while (i < els.Length)
            {
                // Unlike SetElement, null entries are not skipped here, so every slot in elements
                // must be assigned.
                ed = els[i];
                // ed의 일자 == 출첵받을 일자 ? 출첵 애니메이션 활성화 
                ed.ActiveCheck_Effect(ed.day == attendanceCount);
                // ed의 일자가 출첵받을 일자보다 더 빠르면 출첵한 일일출첵으로 체크해준다
                ed.ActiveCheck(ed.day < attendanceCount);

                ++i;
            }
        }

        // 모두 출첵했으면 보상 애니메이션을 보여준다
        if (attendanceCount == 7)
            UIUtil.SetActive(go_Animaion, true);
    }

	private void Update()
	{
		if ( Input.GetKeyDown(KeyCode.A) == true )
			OpenBoxUI();
	}

	private void OpenBoxUI()
	{
		string strBtnText = Utility.GetString( 936068 );

		List<ItemUnit> lstItem = new List<ItemUnit>();

		// Null rewards are skipped. An empty reward list still opens the box, with no items in it.
		foreach( DailyReward reward in Singleton<UserBase>.Inst.eventDailyData.weeklyData.lstReward )
		{
			if( reward == null )
				continue;

			lstItem.Add( new ItemUnit( reward.rewardItemID, reward.rewardCnt ) );    
        }

        MessageItemBoxExtendUI.OpenDialog(lstItem, MsgType.Ok, null, NotiType.Notification, null, strBtnText, null, null);
    }

    //~~~~~애니메이션 끝나는 시점에 호출
    private void EndAnimation()
    {
        //일주일 체크 썸네일 비활성
        UIUtil.SetActive(go_Animaion, false);
        //별 3개 보여주기
        UIUtil.SetActive(go_Normal, true);

        //별 3개 다 나오면 상자창 보여주기
        OpenBoxUI();
    }
    //~~~~~애니메이션 끝나는 시점에 호출
}
