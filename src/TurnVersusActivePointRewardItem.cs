/*
 * One row of the active-point reward list. Init must run first so the item icon is set up with its
 * tooltip. Apply then shows the accumulated points required, the item count and the item itself
 * with its name hidden.
 */
using UnityEngine;

/// <summary>
/// RTATアクティブポイントのアイテム
/// </summary>
public class TurnVersusActivePointRewardItem : UIBase {

	[SerializeField] UILabel				label_ActivePoint;
	[SerializeField] UILabel				label_ItemCount;
	[SerializeField] Unit.ItemUnitUX		rewardItem;


	public override void Init() {
		base.Init();

		this.rewardItem.Init(new UIResc(AppResc.uiItemUnit42R), Singleton<ItemToolTip>.Inst);
	}
	
	public void Apply(TurnVersusPointResultItemData data)
	{
		UIUtil.SetLabel(label_ActivePoint, data.accumPoint);
		UIUtil.SetLabel(label_ItemCount, string.Format("{0}", data.count));
		this.rewardItem.Apply(new ItemUnit(data.itemUID, data.count), true, false);
		this.rewardItem.ActiveName(false);
	}
}
