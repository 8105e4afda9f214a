using System.Collections.Generic;

/// <summary>
/// What a new skill for a card costs, by the card's kind.
/// A row reads: card kind, cash, game money.
/// </summary>
public class SkillChangeCostData
{
	public int cardKind;
	public int skillChangeCash;
	public int skillChangeMoney;
}

public class SkillChangeCostTBL : Singleton<SkillChangeCostTBL>, ITable
{
	private Dictionary<int, SkillChangeCostData> dicData = new Dictionary<int, SkillChangeCostData>();

	public override string ToString()
	{
		return string.Format("[SkillChangeCostTBL] Data count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TBL.PATH, "SkillChangeCostTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row))
		{
			SkillChangeCostData data = new SkillChangeCostData();
			int col = 0;

			data.cardKind = int.Parse(row[col++]);
			data.skillChangeCash = int.Parse(row[col++]);
			data.skillChangeMoney = int.Parse(row[col++]);

			dicData[data.cardKind] = data;
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// null for a kind the table does not hold.
	/// </summary>
	public static SkillChangeCostData GetData(int cardKind)
	{
		SkillChangeCostData data = null;
		Singleton<SkillChangeCostTBL>.Inst.dicData.TryGetValue(cardKind, out data);
		return data;
	}
}
