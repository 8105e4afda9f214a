/*
 * Reads the difficulty settings table once at Initialize and returns rows by difficulty value.
 * LoadData maps each fixed-position row into a SeasonSettingDifficult, skipping unused columns,
 * and sorts the list so higher difficulties come first. GetData scans the list through TryGetData,
 * and when no row matches it logs an error and returns null.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SeasonSettingDifficult
{
	public int difficult;

	public int nameStringID;

	public int descStringID;

	public int aiSensitive;

	public byte playerEnchant;

	public byte playerRank;

	public AddStatData[] playerAddStat;

	public int gameCount;

	public int gameCountStringID;

	public double rewardRate;

	public int openTerms;

	public int openTermsStringID;

	public int openTermsValue;

	public int homerunStadiumID;

	public string difficultIconName;

	public bool isHasPostSeason;

	public int[] aiTeamAbilityIDs;

	public int recommendTeamPower;

	public SeasonSettingDifficult()
	{
		// These sizes are fixed here, and LoadData fills exactly two stat pairs and five AI team
		// ability IDs for each row.
		playerAddStat = new AddStatData[2];
		aiTeamAbilityIDs = new int[5];
	}

	/// <summary>
	/// Sorts in descending order: for difficult 3 against 1, the left value 3 returns -1, so 3
	/// comes first.
	/// </summary>
	public static int Compare(SeasonSettingDifficult left, SeasonSettingDifficult right)
	{
		if (left.difficult < right.difficult)
		{
			return 1;
		}
		if (left.difficult > right.difficult)
		{
			return -1;
		}
		return 0;
	}
}

public class SeasonSettingDifficultTBL : Singleton<SeasonSettingDifficultTBL>, ITable
{
	private List<SeasonSettingDifficult> lstData;

	public SeasonSettingDifficultTBL()
	{
		lstData = new List<SeasonSettingDifficult>();
	}

	public override string ToString()
	{
		return $"{"SeasonSettingDifficultTBL"} - {lstData.Count}";
	}

	public bool Initialize()
	{
		return LoadData("xml", "SeasonSettingDifficult");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (tableReader.Open(path, file, false))
		{
			while (true)
			{
				string[] columns;
				if (!tableReader.ReadLine(out columns))
				{
					SortData();
					tableReader.Close();
					return true;
				}
				else
				{
					SeasonSettingDifficult seasonSettingDifficult = new SeasonSettingDifficult();
					int index = 0;
					int statIndex = 0;
					// The column order is fixed at 29 columns per row, and columns 15 and 24 to 26
					// (zero-based) are passed over without being stored; a shorter row throws when
					// the index runs past the end of the array.
					seasonSettingDifficult.difficult = int.Parse(columns[index++]);
					seasonSettingDifficult.nameStringID = int.Parse(columns[index++]);
					seasonSettingDifficult.descStringID = int.Parse(columns[index++]);
					seasonSettingDifficult.aiSensitive = int.Parse(columns[index++]);
					seasonSettingDifficult.playerEnchant = byte.Parse(columns[index++]);
					while (statIndex < seasonSettingDifficult.playerAddStat.Length)
					{
						// Each stat takes two columns, type then value, so the two pairs use
						// columns 5 to 8.
						int statType = int.Parse(columns[index++]);
						int statValue = int.Parse(columns[index++]);
						seasonSettingDifficult.playerAddStat[statIndex] = new AddStatData((AddStatType)statType, statValue);
						statIndex++;
					}
					seasonSettingDifficult.gameCount = int.Parse(columns[index++]);
					seasonSettingDifficult.gameCountStringID = int.Parse(columns[index++]);
					// double.Parse with the invariant culture reads the decimal separator the same
					// way on every device.
					seasonSettingDifficult.rewardRate = double.Parse(columns[index++], CultureInfo.InvariantCulture);
					seasonSettingDifficult.openTerms = int.Parse(columns[index++]);
					seasonSettingDifficult.openTermsStringID = int.Parse(columns[index++]);
					seasonSettingDifficult.openTermsValue = int.Parse(columns[index++]);
					// Column 15 is skipped without being parsed, so its contents are never
					// checked.
					index++;
					seasonSettingDifficult.homerunStadiumID = int.Parse(columns[index++]);
					seasonSettingDifficult.difficultIconName = columns[index++];
					// Any positive value turns post-season on; 0 or a negative value leaves it
					// off.
					seasonSettingDifficult.isHasPostSeason = 0 < int.Parse(columns[index++]);
					int teamIndex = 0;
					while (teamIndex < 5)
					{
						seasonSettingDifficult.aiTeamAbilityIDs[teamIndex] = int.Parse(columns[index++]);
						teamIndex++;
					}
					// Columns 24 to 26 are skipped before the recommended team power is read.
					index++;
					index++;
					index++;
					seasonSettingDifficult.recommendTeamPower = int.Parse(columns[index++]);
					seasonSettingDifficult.playerRank = byte.Parse(columns[index++]);
					lstData.Add(seasonSettingDifficult);
				}
			}
		}
		return false;
	}

	private void SortData()
	{
		lstData.Sort(SeasonSettingDifficult.Compare);
	}

	private bool TryGetData(int difficult, out SeasonSettingDifficult data)
	{
		// Returns the first match in sorted order; if difficult values repeat, which row is found
		// is not fixed, because List.Sort is not stable.
		int index = 0;
		while (true)
		{
			if (index >= lstData.Count)
			{
				data = null;
				return false;
			}
			if (lstData[index].difficult == difficult)
			{
				break;
			}
			index++;
		}
		data = lstData[index];
		return true;
	}

	public static SeasonSettingDifficult GetData(int difficult)
	{
		SeasonSettingDifficult outData = null;
		if (!Singleton<SeasonSettingDifficultTBL>.Inst.TryGetData(difficult, out outData))
		{
			Debug.LogErrorFormat("{0} - can't find difficult : {1}", Singleton<SeasonSettingDifficultTBL>.Inst.ToString(), difficult);
			return null;
		}
		return outData;
	}
}
