/*
 * Shows one reward entry as a list row, setting the item's icon texture and a name label built
 * from its ID and count.
 */
using UnityEngine;


public class HomerunResultRewardListItem : UIBase
{
	[SerializeField]
	private UITexture texture_ItemIcon			= null;			// 아이템 아이콘

	[SerializeField]
	private UILabel label_ItemName				= null;			// 아이템 이름

	/*************************************************************/
	/* Public Method
	/*************************************************************/
	#region Public Method

		public void Apply(ItemUnitEx itemData)
		{
			UIUtil.SetTexture(this.texture_ItemIcon, Manage.Utility.GetItemIcon(itemData.itemID), false);
			UIUtil.SetLabel(this.label_ItemName, Manage.Utility.GetItemName(itemData.itemID, itemData.itemCount, true), null);
		}

	#endregion
}
