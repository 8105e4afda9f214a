/*
 * Fills a trophy display from trophy table data, found either by trophy ID or by trophy type. Both
 * Apply overloads run the same steps in the same order: icon, name, count, then description.
 */
using UnityEngine;
using Manage;


namespace Unit
{
	public class TrophyUnitUI : UIBase
	{
		[SerializeField]
		public UnitSub.TrophyInfo trophyInfo;


		public void Apply(int trophyID, int count = 1){
			// Without the serialized display references nothing is set, so the display keeps its
			// previous contents.
			if (trophyInfo == null )
				return;

			string iconName = string.Empty;
			int name = 0;
			int condition = 0;
			int desc = 0;

			// If no table row matches, the defaults are still applied: an empty icon name and
			// string ID 0 for name and description.
			var trophyTableData = TrophyTBL.GetData(trophyID);
			if(trophyTableData != null)
			{
				iconName = trophyTableData.iconName;
				name = trophyTableData.name;
				condition = trophyTableData.condition;
				desc = trophyTableData.desc;
			}
		
			SetTrophyIcon(iconName);
			SetTrophyName(name);
			SetTrophyCount(count);
			SetTrophyDesc(desc, condition);

		}

		public void Apply(TrophyDefineType trophyType, int count = 1){
			if (trophyInfo == null )
				return;

			string	iconName = string.Empty;
			int name = 0;
			int condition = 0;
			int desc = 0;

			var trophyTableData = TrophyTBL.GetDataByType(trophyType);
			if(trophyTableData != null)
			{
				iconName = trophyTableData.iconName;
				name = trophyTableData.name;
				condition = trophyTableData.condition;
				desc = trophyTableData.desc;
			}

			SetTrophyIcon(iconName);
			SetTrophyName(name);
			SetTrophyCount(count);
			SetTrophyDesc(desc, condition);
		}


		private void SetTrophyIcon(string iconName){
			UIUtil.SetTexture (trophyInfo.texture_TrophyIcon, Manage.Utility.GetTrophyIcon (iconName));
		}

		private void SetTrophyName(int trophyStringID){
			UIUtil.SetLabel (trophyInfo.label_Name, Manage.Utility.GetStringFormat (trophyStringID));
		}

		private void SetTrophyCount(int count){
			// For example, a count of 3 shows "x 3"; the default of 1 shows "x 1".
			UIUtil.SetLabel (trophyInfo.label_Count, string.Format ("x {0}", count));
		}

		/// <summary>
		/// The condition value is the format argument for the description string.
		/// </summary>
		private void SetTrophyDesc(int descStringID, int condition){
			UIUtil.SetLabel (trophyInfo.label_Desc, Manage.Utility.GetStringFormat (descStringID, condition));
		}
	}
}
