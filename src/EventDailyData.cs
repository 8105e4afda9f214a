using System;
using System.Collections.Generic;


public class EventDailyData { 

	public enum EventType { 
		Weekly = 0, 
		Period,
		Max,
	};

	public class EventData { 
		/// <summary>
		/// Max serves as the unset value, and the constructor always replaces it.
		/// </summary>
		EventType		type = EventType.Max;
		public bool		bActive = false;

		ExpireTimer		timer = new ExpireTimer();	// 잔여 시간 계산용

		public int attendanceCount = -1;	// 출석한 일수
		
		public List<DailyReward> lstReward = new List<DailyReward>();

		public EventData(EventType type) { 
			this.type = type;
		}

		// 잔여 시간 가져오기
		public TimeSpan remainTime { 
			get { return timer.remainTime; }
		}

		// 데이터 적용하기
		public void Apply(int attendanceCount, int remainTime) { 
			this.attendanceCount = attendanceCount;

			// 받아온 데이터가 있을 때만 진행하기
			if (attendanceCount >= 0) { 
				// 데이터 적용하기
				timer.Active(remainTime);

				// 다음 시간 계산해 보기
				var remainSpan = this.remainTime;

				// 시간이 남아 있으면 활성화
				if (remainSpan.TotalSeconds > 0) { 
					// bActive is only ever set here and never cleared, so a later Apply with no
					// time left does not deactivate the event.
					bActive = true;
				}
			}
		}
	};

	// Member variable
	public EventData weeklyData = new EventData(EventType.Weekly);

	public EventData periodData = new EventData(EventType.Period);

	// 주별 데이터 적용
	public void ApplyWeeklyData(int attendanceCount, int remainTime) { 
		weeklyData.Apply(attendanceCount, remainTime);
	}

	// 기간 데이터 적용
	public void ApplyPeriodData(int attendanceCount, int remainTime) { 
		periodData.Apply(attendanceCount, remainTime);
	}
};
