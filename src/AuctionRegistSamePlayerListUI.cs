using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The register box's list of the same player already on sale at one enchant and rank; its arrows
/// step the combined enchant and rank index and give it back through onClickChange.
/// </summary>
public class AuctionRegistSamePlayerListUI : UIBase
{
	[SerializeField]	Unit.ScrollViewUI	uiList;
	[SerializeField]	UILabel				label_Enchant;

	public dgOnUIEventArg1	onClickChange	{ get; set; }

	int index;

	public override void Init()
	{
		base.Init();
		uiList.RemoveAll();
	}

	public void Apply(byte enchant, byte rank, List<Auction.DefaultInfo> lstInfo)
	{
		index = enchant + rank;
		UIUtil.SetLabel(label_Enchant, string.Format("+{0}", index));

		uiList.RemoveAll();
		foreach (Auction.DefaultInfo info in lstInfo)
		{
			AuctionListItemUI item = uiList.AddItem<AuctionListItemUI>();
			if (item == null)
				continue;
			item.ApplyPriceListItem(info);
			uiList.Reposition();
		}
		uiList.ResetPosition();
	}

	public void OnClickPrev()
	{
		if (index > 0 && onClickChange != null)
			onClickChange(index - 1);
	}

	public void OnClickNext()
	{
		if (onClickChange != null)
			onClickChange(index + 1);
	}
}
