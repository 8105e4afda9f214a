using UnityEngine;

/// <summary>
/// The recruit popup's settlement: the total price of the sold cards and the event rate.
/// </summary>
public class PRDealOnlyGroupUI : UIBase
{
	[SerializeField]	UILabel		label_TotalPrice;
	[SerializeField]	GameObject	goEvent;
	[SerializeField]	UILabel		label_EventPer;

	public void SetDealInfo(long totalSalePrice, byte eventPer)
	{
		UIUtil.SetLabel(label_TotalPrice, Manage.Utility.GetMoneyText(totalSalePrice));
		UIUtil.SetActive(goEvent, eventPer > 0);
		UIUtil.SetLabel(label_EventPer, string.Format("{0}%", eventPer));
	}
}
