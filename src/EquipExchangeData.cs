/// <summary>
/// Wraps one equipment exchange slot and the user's points toward it. Regular slots come from the
/// exchange table by kind and index; kind 2 is an event slot built in place from the given cost and
/// reward item. SetPoint and GetProgressRate together animate a progress bar: SetPoint records a
/// target, and each GetProgressRate call moves the shown value one step toward it.
/// </summary>
public class EquipExchangeData
{
	public EquipExchangeData(int kind, int index, int userPoint, int maxPoint)
	{
		this.userPoint = userPoint;
		this.tblData = EquipExchangeListTBL.GetData (kind, index);
	}

	public EquipExchangeData(int kind, int index, int userPoint, int maxPoint, int evItemUID,bool _isEvent)
	{
		this.userPoint = userPoint;
		// Kind 2 slots are not looked up in the table; maxPoint becomes the cost and the reward
		// count is fixed at one.
		if (kind == 2) {
			this.tblData = new EquipExchangeTBLData();
			this.tblData.slotKind = kind;
			this.tblData.slotNo = index;
			this.tblData.exchangeNeedPoint = maxPoint;
			this.tblData.rewardItemCount = 1;
			this.tblData.rewardItemUID = evItemUID;
		} else {
			this.tblData = EquipExchangeListTBL.GetData (kind, index);
		}
	}

	public int exchangeKind
	{
		get { return this.tblData.slotKind; }
	}

	public int exchangeIndex
	{
		get { return this.tblData.slotNo; }
	}

	public int currPoint
	{
		get { return this.userPoint; }
	}

	public int needPoint
	{
		get { return this.tblData.exchangeNeedPoint; }
	}

	public int rewardItemID
	{
		get { return this.tblData.rewardItemUID; }
	}

	public int rewardItemCount
	{
		get { return this.tblData.rewardItemCount; }
	}

	public bool isEvent
	{
		get { return (this.tblData.slotKind == 2)? true : false; }
	}

	public bool isExchange { get; set; }

	public void SetPoint(int userPoint)
	{
		this.slidePoint = this.userPoint;
		// The step covers the gap in sliderTime calls. Going from 100 to 200 points gives 20 per
		// call, so the bar shows 120, 140 and so on up to 200 over five calls.
		this.sliderVelocity = ((float)userPoint - (float)this.userPoint) / sliderTime;

		this.userPoint = userPoint;
		this.isExchange = true;
	}

	public void AddPoint(int addPoint)
	{
		this.userPoint += addPoint;
	}

	public float GetProgressRate()
	{
		var needPoint = this.tblData.exchangeNeedPoint;

		// isExchange clears only on a call that finds the bar already at the target, which is one
		// call after it arrives.
		if (this.slidePoint == this.userPoint) {
			this.isExchange = false;
		}
		if (this.slidePoint != this.userPoint) {
			this.slidePoint += this.sliderVelocity;
			if ((this.sliderVelocity > 0f && this.slidePoint > this.userPoint) ||
			    (this.sliderVelocity < 0f && this.slidePoint < this.userPoint)) {
				this.slidePoint = this.userPoint;
			}
		}

		var rate = (float)this.slidePoint / needPoint;
		return rate;
	}

	public bool IsEnableExchange()
	{
		var needPoint = this.tblData.exchangeNeedPoint;
		return (needPoint > this.currPoint) ? false : true;
	}
		
	private int userPoint;
	private EquipExchangeTBLData tblData;

	private float sliderVelocity;
	private float slidePoint;
	private float sliderTime = 5f;
}
