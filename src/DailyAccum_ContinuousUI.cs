/*
 * Shows two daily-reward strips, one for accumulated logins and one for consecutive logins, each
 * listing up to seven reward days starting at the user's current count. Init must run before Apply
 * or Adjust, because it creates the element and reward lists and wires both strips' effect
 * callbacks to OnFinishedEffect. Apply either sends an accumulated-attendance update request, when
 * that notice is active, or fills the accumulated strip directly. Adjust refills both strips and
 * plays the check effect on every day except today. Each finished effect adds a reward to a shared
 * list, and a dialog opens once two rewards have arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyAccum_ContinuousUI : UIBase
{
	[SerializeField]
	private UILabel		label_Guide		= null;

	[SerializeField]
	private DailyAccumContiUI			accumulateUI			= null;

	[SerializeField]
	private DailyAccumContiUI			continuousUI			= null;

	List<ItemUnit>	lstReward;

	/// <summary>
	/// Both counts are read fresh from the user's daily data on each access, so they may differ
	/// between Apply and a later Adjust.
	/// </summary>
	int	accumLoginCnt {
		get { return Singleton<UserBase>.Inst.dailyData.GetAccumLogin(); }
	}
	int	contiLoginCnt {
		get { return Singleton<UserBase>.Inst.dailyData.GetContiLogin(); }
	}

	#region Init

	public override void Init()
	{
		base.Init();

		//! 스트링.
		SetLabel();

		//! UI Init..
		accumulateUI.Init();
		continuousUI.Init();

		accumulateUI.onFinishedEffect = OnFinishedEffect;
		continuousUI.onFinishedEffect = OnFinishedEffect;

		lstReward = new List<ItemUnit>();
	}

	void	SetLabel() {
		UIUtil.SetLabel(label_Guide, 936042, (UIColor)null);
	}

	#endregion

	public override void Clear()
	{
		base.Clear();

		accumulateUI.Clear();
		continuousUI.Clear();

	}

	//! 일일 보상 진입시마다 한번씩 호출.. 
	public void	Apply()
	{
		// While the accumulated-attendance notice is active, the accumulated strip is not filled
		// here; only the request is sent.
		if (Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Accumulate_Attendance))
			Net.GProtocol.OnSend_R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE();
		else
			accumulateUI.Apply(AccumulateGiftData.AttendType.Accumulate, accumLoginCnt, false);

		continuousUI.Apply(AccumulateGiftData.AttendType.Continuous, contiLoginCnt, false);

		accumulateUI.SetToolTip(936055);
		continuousUI.SetToolTip(936056);
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
			Adjust();
	}

	public void Adjust()
	{
		// Clearing first means the dialog in OnFinishedEffect counts only rewards from this round
		// of effects.
		lstReward.Clear();

		accumulateUI.Apply(AccumulateGiftData.AttendType.Accumulate, accumLoginCnt, false);
		accumulateUI.SetToolTip(936055);
		continuousUI.Apply(AccumulateGiftData.AttendType.Continuous, contiLoginCnt, false);
		continuousUI.SetToolTip(936056);

		accumulateUI.Adjust(accumLoginCnt);
		continuousUI.Adjust(contiLoginCnt);
	}

	public void OnFinishedEffect(int itemUID, int itemCnt)
	{
		if (itemUID <= -1)
			return;

		if (itemCnt <= 0 || lstReward == null)
			return;

		ItemUnit item = new ItemUnit(itemUID, itemCnt);

		lstReward.Add(item);

		string message = Manage.Utility.GetString(936062);

		// The dialog waits for a second reward, one per strip; a reward from one strip alone opens
		// nothing.
		if (lstReward.Count >= 2)
			MessageItemBoxExtendUI.OpenDialog(lstReward, MsgType.Ok, null, NotiType.Notification, null, message, null, null);
	}

	[System.Serializable]
	public class DailyAccumContiUI
	{
		[SerializeField]
		private UILabel      label_Title    = null;

		[SerializeField]
		private UILabel      label_Today    = null;

		[SerializeField]
		private UIGrid       uiGrid         = null;
		
		[SerializeField]
		private GameObjectPool	   goPool   = null;
		
		[SerializeField, Header("ToolTip")]
		private ToolTip				tooltip			= null;

		AccumulateGiftData.AttendType	type;

		List<Element_EveryDay>			lstElement;

		/// <summary>
		/// Element for today's day number, set in SetDailyGift or Adjust; EndCheckEffect reads its
		/// item data.
		/// </summary>
		Element_EveryDay				element;

		int					today;

		public System.Action<int, int>		onFinishedEffect;

		public void	Init()
		{
			lstElement	= new List<Element_EveryDay>();

			SetLabel();
		}

		void SetLabel()
		{
			UIUtil.SetLabel(label_Today, 936052, (UIColor)null);
		}

		public void Clear()
		{
			if (goPool != null) {
				goPool.Remove(uiGrid.gameObject);

				if (uiGrid != null)
					uiGrid.Reposition();
			}
		}

		public void	Apply(AccumulateGiftData.AttendType type, int today, bool isFirstOpen)
		{
			this.today	= today;
			this.type = type;

			if (type == AccumulateGiftData.AttendType.Accumulate)
				UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(936053, today.ToString()), (UIColor)null);
			else if (type == AccumulateGiftData.AttendType.Continuous)
				UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(936054, today.ToString()), (UIColor)null);

			SetDailyGift(type, today);

			if (isFirstOpen)
				Net.GProtocol.OnSend_R_DAILY_UPDATE_ACCUMULARE_ATTENDANCE();
			else if (element != null)
				element.ActiveCheck(true);
		}

		void	SetDailyGift(AccumulateGiftData.AttendType type, int today)
		{
			int		i = 0;
			int		day = 0;

			AccumulateGiftData	data;

			if (goPool != null && uiGrid != null)
			{
				// Example: today 5 tries days 5 to 11, and today 0 starts at day 1; a day number
				// with no table entry still uses one of the seven passes, so fewer than seven
				// elements may show.
				i = today;

				if (i == 0)
					i = 1;

				goPool.Remove(uiGrid.gameObject);

				for (day = 0; day < 7; day ++)
				{
					data = AccumulateGiftTBL.GetData((int)type, i);

					if (data == null)
					{
						i ++;
						continue;
					}

					GameObject go = goPool.AddChild(uiGrid.gameObject);

					if (go != null)
					{
						Element_EveryDay	egg = go.GetComponent<Element_EveryDay>();

						if (egg != null)
						{
							// When today is 0 no element matches, so element is not set here.
							if (i == today)
								element = egg;

							egg.Init();
							egg.Apply(i, data.rewardItem, data.rewardItemCount);
							egg.ActiveCheck_Effect(false);
							egg.endCheckAnimation = EndCheckEffect;
							egg.ActiveCheck(false);

							lstElement.Add(egg);
						}
					}

					i ++;
				}

				uiGrid.Reposition();
			}
		}

		public	void	Adjust(int day)
		{
			today = day;

			foreach (Element_EveryDay egg in lstElement)
			{
				// Every element whose day differs from the given count plays its check effect; the
				// matching one becomes element.
				if (egg.day != day)
					egg.ActiveCheck_Effect(true);
				else
					element = egg;
			}
		}

		//! UI가 열릴 때 이펙트를 띄우기 위해서 필요한 함수..
		public void	SetActiveAnimation()
		{
			if (element != null)
				element.ActiveCheck_Effect(true);
		}

		public void	SetToolTip(int stringID)
		{
			// A Unity object tests false when it is null or destroyed.
			if (tooltip)
			{
				UIUtil.SetActive(tooltip, true);
				tooltip.SetString(Manage.Utility.GetString(stringID));
			}
			else
				UIUtil.SetActive(tooltip, false);
				
		}
		
		/// <summary>
		/// Whichever element's animation ends, the reward reported is the one held by element,
		/// today's day.
		/// </summary>
		void	EndCheckEffect()
		{
			//! 보상을 보상함에 추가한다.
			if (onFinishedEffect != null)
				onFinishedEffect(element.itemUID, element.itemCnt);
		}
	}
}
