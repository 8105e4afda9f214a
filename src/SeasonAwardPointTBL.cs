/*
 * Loads weighted record tables and turns a player's season record into an integer award score. The
 * four concrete tables share the base loader and scoring and differ only in their file name. Each
 * is reached through its singleton, and its GetPoint forwards to Point. Initialize must run before
 * GetPoint, since an empty row list scores every record as 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Season award points of one kind of player: each row weights one record (UnitEnum.PlayerRecord)
/// and the point is the sum of record value times weight. A row: record type, weight.
/// </summary>
public abstract class SeasonAwardPointTBLBase
{
	class Row
	{
		public UnitEnum.PlayerRecord recType;
		public float weight;
	}

	/// <summary>
	/// Filled by Initialize in file order and emptied by Destroy.
	/// </summary>
	List<Row> lstData = new List<Row>();

	protected abstract string file { get; }

	public override string ToString()
	{
		return string.Format("TABLE: {0}, {1} rows", file, lstData.Count);
	}

	public bool Initialize()
	{
		TableReader reader = new TableReader();
		// Returns false when the file cannot be opened, leaving the rows untouched.
		if (reader.Open(TBLPath.MasterPath, file) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			Row data = new Row();
			// Each line needs at least two columns. The record type is an integer cast to the
			// enum, and the weight is parsed with the invariant culture so that a dot decimal
			// reads the same under any system locale. A malformed value makes Parse throw.
			data.recType = (UnitEnum.PlayerRecord)int.Parse(row[0]);
			data.weight = float.Parse(row[1], System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	protected int Point(IRecord record)
	{
		// Adds up value times weight over all rows and rounds once at the end with
		// Mathf.RoundToInt, which sends halves to the even integer. Example: rows HIT 2.0 and AVG
		// 100 with HIT 30 and AVG 0.315 give 60 + 31.5 = 91.5, returned as 92.
		float point = 0f;
		foreach (Row data in lstData) {
			point += Value(record, data.recType) * data.weight;
		}
		return Mathf.RoundToInt(point);
	}

	// The record's value of a batter type (B_*) or pitcher type (P_*); 0 for the other kind.
	static float Value(IRecord record, UnitEnum.PlayerRecord type)
	{
		BatterRecord batter = record as BatterRecord;
		// Both range bounds are exclusive. Rate stats come from properties. Other batter types map
		// to the indexer by offset, so the type just after B_MinRange reads index 0.
		if (batter != null && UnitEnum.PlayerRecord.B_MinRange < type && type < UnitEnum.PlayerRecord.B_MaxRange) {
			switch (type) {
			case UnitEnum.PlayerRecord.B_AB:	return batter.AB;
			case UnitEnum.PlayerRecord.B_HIT:	return batter.HIT;
			case UnitEnum.PlayerRecord.B_AVG:	return batter.AVG;
			case UnitEnum.PlayerRecord.B_OBP:	return batter.OBP;
			case UnitEnum.PlayerRecord.B_SLG:	return batter.SLG;
			case UnitEnum.PlayerRecord.B_OPS:	return batter.OPS;
			}
			return batter[(int)type - (int)UnitEnum.PlayerRecord.B_MinRange - 1];
		}
		PitcherRecord pitcher = record as PitcherRecord;
		// Pitchers work the same way. A row of the other kind, or a record of neither class,
		// yields 0, so batter and pitcher rows in one table never affect the other kind's score.
		if (pitcher != null && UnitEnum.PlayerRecord.P_MinRange < type && type < UnitEnum.PlayerRecord.P_MaxRange) {
			switch (type) {
			case UnitEnum.PlayerRecord.P_Inning:	return pitcher.Inning;
			case UnitEnum.PlayerRecord.P_BSD:		return pitcher.BSD;
			case UnitEnum.PlayerRecord.P_ERA:		return pitcher.ERA;
			case UnitEnum.PlayerRecord.P_OBA:		return pitcher.OBA;
			case UnitEnum.PlayerRecord.P_WHIP:		return pitcher.WHIP;
			case UnitEnum.PlayerRecord.P_Hold:		return pitcher.GetRecord(PitcherRecord.Type.Hold);
			}
			return pitcher[(int)type - (int)UnitEnum.PlayerRecord.P_MinRange - 1];
		}
		return 0f;
	}
}

/// <summary>
/// The fielder table; the three tables below follow the same pattern, each with its own file.
/// </summary>
public class SeasonAwardPointFielderTBL : SeasonAwardPointTBLBase, ITable
{
	protected override string file { get { return "SeasonAwardPointFielder"; } }
	public static SeasonAwardPointFielderTBL Inst { get { return Singleton<SeasonAwardPointFielderTBL>.Inst; } }
	public static int GetPoint(IRecord record) { return Inst.Point(record); }
}

public class SeasonAwardPointStarterTBL : SeasonAwardPointTBLBase, ITable
{
	protected override string file { get { return "SeasonAwardPointStarter"; } }
	public static SeasonAwardPointStarterTBL Inst { get { return Singleton<SeasonAwardPointStarterTBL>.Inst; } }
	public static int GetPoint(IRecord record) { return Inst.Point(record); }
}

public class SeasonAwardPointRelieferTBL : SeasonAwardPointTBLBase, ITable
{
	protected override string file { get { return "SeasonAwardPointReliefer"; } }
	public static SeasonAwardPointRelieferTBL Inst { get { return Singleton<SeasonAwardPointRelieferTBL>.Inst; } }
	public static int GetPoint(IRecord record) { return Inst.Point(record); }
}

public class SeasonAwardPointCloserTBL : SeasonAwardPointTBLBase, ITable
{
	protected override string file { get { return "SeasonAwardPointCloser"; } }
	public static SeasonAwardPointCloserTBL Inst { get { return Singleton<SeasonAwardPointCloserTBL>.Inst; } }
	public static int GetPoint(IRecord record) { return Inst.Point(record); }
}
