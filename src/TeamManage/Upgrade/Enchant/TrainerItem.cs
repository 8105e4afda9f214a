using System;
using UnityEngine;

namespace TeamManage.Upgrade.Enchant
{
	/// <summary>
	/// One trainer of the trainer popup: its grade name, how many of its items the user holds, and
	/// whether it is the chosen one. A tap reports the grade.
	/// </summary>
	public class TrainerItem : UIBase
	{
		[SerializeField] private UILabel label_Name;
		[SerializeField] private UILabel label_Count;
		[SerializeField] private GameObject go_Select;

		private Action<byte> onClick;

		public EnchantTrainerData trainerData { get; private set; }

		public bool isSelected { get; private set; }

		public byte grade
		{
			get { return trainerData != null ? trainerData.grade : (byte)0; }
		}

		/// <summary>
		/// Trainer items of this grade the user holds.
		/// </summary>
		public int itemCount
		{
			get
			{
				if (trainerData == null)
					return 0;
				ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(trainerData.itemId);
				return item != null ? item.nStackCount : 0;
			}
		}

		public void Initialize(EnchantTrainerData data, Action<byte> onClick, bool selected)
		{
			trainerData = data;
			this.onClick = onClick;

			UIUtil.SetLabel(label_Name, TeamManage.Utility.GetTrainerGradeName(data.grade));
			UIUtil.SetLabel(label_Count, itemCount.ToString());
			SetSelect(selected);
		}

		public void SetSelect(bool selected)
		{
			isSelected = selected;
			UIUtil.SetActive(go_Select, selected);
		}

		public void OnClick()
		{
			if (onClick != null)
				onClick(grade);
		}
	}
}
