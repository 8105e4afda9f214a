using UnityEngine;

namespace Unit
{
	/// <summary>
	/// An item's icon, with its equipment grade mark when asked for.
	/// </summary>
	public class ItemIconUI : UIBase
	{
		[SerializeField] private UITexture texture_Icon;
		[SerializeField] private UISprite sprite_Grade;

		/// <summary>
		/// An id with no item empties the icon; isGrade shows the item's grade mark.
		/// </summary>
		public void Apply(int itemID, bool isGrade)
		{
			ItemTBLData data = 0 < itemID ? Manage.Utility.GetItemData(itemID) : null;

			UIUtil.SetTexture(texture_Icon, data != null ? Manage.Utility.GetItemIcon(itemID) : null);

			bool grade = isGrade && data != null && !string.IsNullOrEmpty(data.equipGradeIamage);
			UIUtil.SetActive(sprite_Grade, grade);
			if (grade)
				UIUtil.SetSprite(sprite_Grade, data.equipGradeIamage);
		}
	}
}
