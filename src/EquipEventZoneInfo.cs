/// <summary>
/// Holds one equipment event zone's number, reward item, point cost and remaining time. It starts
/// an expiry timer from that time on construction, so isEvent stays true until the timer expires.
/// </summary>
public class EquipEventZoneInfo
{
	public int eventNumber;
	public int eventItemUID;
	public ushort eventNeedPoint;
	public int eventRemainTime;

	public ExpireTimer expireTimer = new ExpireTimer();

	public EquipEventZoneInfo(int evNumber, ushort evNeedPoint ,int evRemainTime)
	{
		// eventNumber is still zero here, so only a negative event number skips setup, which
		// leaves the timer unstarted.
		if (evNumber < this.eventNumber)
			return;

		this.eventNumber = evNumber;
		this.eventItemUID = 0;
		this.eventNeedPoint = evNeedPoint;
		this.eventRemainTime = evRemainTime;

		this.expireTimer.Active(this.eventRemainTime);
	}

	public EquipEventZoneInfo(int evNumber, int evItemUID, ushort evNeedPoint ,int evRemainTime)
	{
		if (evNumber < this.eventNumber)
			return;

		this.eventNumber = evNumber;
		this.eventItemUID = evItemUID;
		this.eventNeedPoint = evNeedPoint;
		this.eventRemainTime = evRemainTime;

		this.expireTimer.Active(this.eventRemainTime);
	}

	//이벤트 남은시간 여부
	public bool isEvent
	{
		get {
			return (this.expireTimer.isExpire ? false : true);
		}
	}

}
