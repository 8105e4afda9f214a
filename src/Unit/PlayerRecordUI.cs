using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A row of record slots: each slot shows one record's name and the player's value of it.
	/// </summary>
	public class PlayerRecordUI : UIBase
	{
		[Serializable]
		public class RecordUI
		{
			public UnitEnum.PlayerRecord type;
			public UILabel label_RecordName;
			public UILabel label_RecordValue;
		}

		[SerializeField]
		public RecordUI[] records;

		/// <summary>
		/// Sets the record of slot index and shows its name.
		/// </summary>
		public void SetType(int index, UnitEnum.PlayerRecord type)
		{
			if (records == null || index < 0 || records.Length <= index)
				return;
			records[index].type = type;
			UIUtil.SetLabel(records[index].label_RecordName, Manage.Utility.GetRecordName(type));
		}

		/// <summary>
		/// Shows each slot's value from record; null empties the values.
		/// </summary>
		public void Apply(IRecord record)
		{
			if (records == null)
				return;
			for (int i = 0; i < records.Length; ++i)
				UIUtil.SetLabel(records[i].label_RecordValue, record == null ? string.Empty : GetValueText(record, records[i].type));
		}

		/// <summary>
		/// Rates show three decimals (ERA and innings two and one), counts as whole numbers. A
		/// record the player's kind does not keep shows as empty.
		/// </summary>
		public static string GetValueText(IRecord record, UnitEnum.PlayerRecord type)
		{
			BatterRecord batter = record as BatterRecord;
			if (batter != null)
			{
				switch (type)
				{
					case UnitEnum.PlayerRecord.B_AB:	return batter.AB.ToString();
					case UnitEnum.PlayerRecord.B_HIT:	return batter.HIT.ToString();
					case UnitEnum.PlayerRecord.B_AVG:	return batter.AVG.ToString("0.000");
					case UnitEnum.PlayerRecord.B_OBP:	return batter.OBP.ToString("0.000");
					case UnitEnum.PlayerRecord.B_SLG:	return batter.SLG.ToString("0.000");
					case UnitEnum.PlayerRecord.B_OPS:	return batter.OPS.ToString("0.000");
				}
				BatterRecord.Type bType;
				if (type.ToString().StartsWith("B_") && Enum.TryParse(type.ToString().Substring(2), out bType))
					return batter.GetRecord(bType).ToString();
				return string.Empty;
			}

			PitcherRecord pitcher = record as PitcherRecord;
			if (pitcher != null)
			{
				switch (type)
				{
					case UnitEnum.PlayerRecord.P_Inning:	return pitcher.Inning.ToString("0.0");
					case UnitEnum.PlayerRecord.P_ERA:		return pitcher.ERA.ToString("0.00");
					case UnitEnum.PlayerRecord.P_OBA:		return pitcher.OBA.ToString("0.000");
					case UnitEnum.PlayerRecord.P_WHIP:		return pitcher.WHIP.ToString("0.00");
				}
				PitcherRecord.Type pType;
				if (type.ToString().StartsWith("P_") && Enum.TryParse(type.ToString().Substring(2), out pType))
					return pitcher.GetRecord(pType).ToString();
			}
			return string.Empty;
		}
	}
}
