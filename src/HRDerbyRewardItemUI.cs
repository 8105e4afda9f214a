using UnityEngine;

/// <summary>
/// One step of the home-run derby's count rewards: the home runs it takes, the item it gives,
/// and whether it is received. The list centres on a step once it is reached.
/// </summary>
public class HRDerbyRewardItemUI : UIBase
{
	[SerializeField] private UILabel label_Count;
	[SerializeField] private UISprite sprite_Icon;
	[SerializeField] private UILabel label_Value;
	[SerializeField] private GameObject go_Recv;
	[SerializeField] private GameObject go_Line;
	[SerializeField] private GameObject go_Limit;

	/// <summary> Home runs this step takes. </summary>
	public int hrCount { get; private set; }
	public int itemID { get; private set; }
	public int itemValue { get; private set; }

	public bool isRecv { get; private set; }
	public bool isMove { get; private set; }

	public override void Init()
	{
		base.Init();

		isMove = false;
		UIUtil.SetActive(go_Recv, isRecv);
	}

	public void Apply(int number, int itemID, int itemValue, bool isLastInx, bool isLimitStep)
	{
		this.hrCount = number;
		this.itemID = itemID;
		this.itemValue = itemValue;

		UIUtil.SetLabel(label_Count, number.ToString());
		UIUtil.SetSprite(sprite_Icon, Manage.Utility.GetItemIconName(itemID), false);
		UIUtil.SetLabel(label_Value, itemValue.ToString());

		// Steps from the third on show the joining line; a step the count already reached
		// drops its limit mark.
		UIUtil.SetActive(go_Line, isLastInx);
		UIUtil.SetActive(go_Limit, !isLimitStep);
	}

	public bool IsAbleRecv(int accHrCount)
	{
		return hrCount <= accHrCount;
	}

	public void OnRecv()
	{
		isRecv = true;
		UIUtil.SetActive(go_Recv, true);
		UIUtil.SetActive(go_Limit, false);
	}

	public void OnRecvCancle()
	{
		isRecv = false;
		UIUtil.SetActive(go_Recv, false);
	}

	/// <summary>
	/// Centres the list on this step, once.
	/// </summary>
	public void MoveCenter()
	{
		isMove = true;

		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null)
			center.CenterOn(transform);
	}
}
