using System.Collections.Generic;

/// <summary>
/// One item in the shop as the server lists it (R_SHOP_LIST): what it sells, its buttons, its
/// limits and the time it stays on sale.
/// </summary>
public class GoodsData
{
	/// <summary>
	/// Buy buttons on the wire for every goods item.
	/// </summary>
	public const int slotMaxCount = 3;

	public int goodsID;
	public byte btGoodsCategory;
	public byte subCategory;
	public byte btBuyMethod;
	public int itemUID;
	public int chargeID;

	public List<GoodsSlotData> slotData = new List<GoodsSlotData>();

	public byte chargeTag;
	public byte btTag;
	public string tagText = string.Empty;
	public string tagTitle = string.Empty;
	public byte btBackGround;
	public int order;
	public byte btGoodsEventType;

	/// <summary>
	/// How many the user may buy (0 = no limit) and how many he has bought.
	/// </summary>
	public int limitCount;
	public int limitNowCount;
	public int limitNowCount2;

	public byte btGroupPurchase;
	public byte btShowData;
	public byte clubLevel;
	public byte btNotice;

	public GoodsState goodsState;

	/// <summary>
	/// Options the user picked for a selectable product (four filters).
	/// </summary>
	public int[] selOption = new int[4];
	public int selSlotIndex;

	public ExpireTimer expireTimer = new ExpireTimer();

	int endSaleTime;

	/// <summary>
	/// Seconds left on sale; setting it restarts the timer (0 or less: no end).
	/// </summary>
	public int nEndSaleTime
	{
		get { return endSaleTime; }
		set
		{
			endSaleTime = value;
			if (0 < value)
				expireTimer.Active(value);
			else
				expireTimer.Reset();
		}
	}

	public GoodsCategory category { get { return (GoodsCategory)btGoodsCategory; } }
	public GoodsBuyMethod buyMethod { get { return (GoodsBuyMethod)btBuyMethod; } }
	public GoodsEventType eventType { get { return (GoodsEventType)btGoodsEventType; } }
	public bool isNotice { get { return 0 < btNotice; } }

	/// <summary>
	/// Free when its first button costs nothing.
	/// </summary>
	public bool IsFree()
	{
		return 0 < slotData.Count && slotData[0].realPrice == 0;
	}

	public static int CompareByOrder(GoodsData left, GoodsData right)
	{
		return left.order.CompareTo(right.order);
	}
}
