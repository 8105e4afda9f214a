/*
 * Loads four staff config tables from text rows and serves static lookups over them. Each table
 * class is a singleton: Initialize opens a fixed path and file through TableReader, LoadData reads
 * rows until ReadLine returns false, parses the columns by position and adds one object per row to
 * a private dictionary, and Destroy clears it. Some tables key rows on one int column, others on a
 * composite int packed by the row class's MakeKey, and the lookups rebuild that same key. Lookups
 * go through Inst, so the table must be loaded first; a missing entry returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Per-kind visual settings: background and effect asset strings plus label styling for four slot
/// layouts, filled only by StaffDefineKindTBL.LoadData.
/// </summary>
public class StaffDefineKindData
{
	public int kindID;			//종족ID
	public string frontBG;
	public string smallBG;
	public string backBG;
	public string frontEffectPrefab;
	public string smallEffectPrefab;
	public LabelOptionInfo frontLabel;	// 전면 슬롯
	public LabelOptionInfo backLabel;	// 후면 슬롯
	public LabelOptionInfo smallLabel;	// 축소 슬롯
	public LabelOptionInfo listItemLabel; //리스트 아이템 슬롯
}
//==============================================================================================================================
public class StaffDefineKindTBL : Singleton<StaffDefineKindTBL>, ITable
{
	private Dictionary<int, StaffDefineKindData> dicData;

	public StaffDefineKindTBL() { dicData = new Dictionary<int, StaffDefineKindData>(); }

	public override string ToString() { return string.Format( "[StaffDefineKindTBL] - COUNT : {0}" , dicData.Count ); }

	/// <summary>
	/// Returns false only when the reader cannot open the file; a malformed cell throws from
	/// int.Parse and a repeated key throws from Dictionary.Add. The dictionary is not cleared here,
	/// so calling Initialize again without Destroy re-adds every key and throws.
	/// </summary>
	public bool Initialize()
	{
		return LoadData( "Config", "Staff_DefineKind" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Each row must hold 30 columns in fixed order: id, three backgrounds, two effect prefabs,
	/// then six label columns for each of four slots. The index i advances once per column, so
	/// adding or dropping a column shifts every later field.
	/// </summary>
	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if( reader.Open( path, file ) == false )
			return false;

		int		cid;
		string	frontBG,	smallBG, backBG;
		
		StaffDefineKindData data;					// 테이블 데이타 포인터.
		string[] strData;
		int		  i;								// Loop Var

		while( true )
		{
			// A false ReadLine is the only loop exit; rows are handled in file order.
			if( reader.ReadLine( out strData ) == false )
				break;

			i		= 0;
			cid		= int.Parse( strData[i++] );
			frontBG = strData[i++];
			smallBG = strData[i++];
			backBG	= strData[i++];


			data						= new StaffDefineKindData();

			data.kindID		= cid;

			data.frontBG	= frontBG;
			data.smallBG	= smallBG;
			data.backBG		= backBG;

			data.frontEffectPrefab	= strData[i++];
			data.smallEffectPrefab = strData[i++];

			// 전면 슬롯
			data.frontLabel = new LabelOptionInfo();
			// Front and small slots read colour, gradation flag, top, bottom, effect option,
			// effect colour. Back and list slots read effect option and effect colour before the
			// gradation columns, so the same fields sit in a different column order per slot.
			data.frontLabel.nameColorID = int.Parse(strData[i++]);
			// Any positive number enables gradation; 0 or a negative value disables it.
			data.frontLabel.isGradation = (int.Parse(strData[i++]) > 0);
			data.frontLabel.topGradationColorID = int.Parse(strData[i++]);
			data.frontLabel.botGradationColorID = int.Parse(strData[i++]);
			data.frontLabel.effectOption = int.Parse(strData[i++]);
			data.frontLabel.effColorID = int.Parse(strData[i++]);

			// 후면 슬롯
			data.backLabel = new LabelOptionInfo();
			data.backLabel.nameColorID = int.Parse(strData[i++]);
			data.backLabel.effectOption = int.Parse(strData[i++]);
			data.backLabel.effColorID = int.Parse(strData[i++]);
			data.backLabel.isGradation = ( int.Parse(strData[i++]) > 0 );
			data.backLabel.topGradationColorID = int.Parse(strData[i++]);
			data.backLabel.botGradationColorID = int.Parse(strData[i++]);

			// 축소 슬롯
			data.smallLabel = new LabelOptionInfo();
			data.smallLabel.nameColorID = int.Parse(strData[i++]);
			data.smallLabel.isGradation = ( int.Parse(strData[i++]) > 0 );
			data.smallLabel.topGradationColorID = int.Parse(strData[i++]);
			data.smallLabel.botGradationColorID = int.Parse(strData[i++]);
			data.smallLabel.effectOption = int.Parse( strData[i++] );
			data.smallLabel.effColorID = int.Parse( strData[i++] );

			// 리스트 아이템 슬롯
			data.listItemLabel = new LabelOptionInfo();
			data.listItemLabel.nameColorID = int.Parse( strData[i++] );
			data.listItemLabel.effectOption = int.Parse( strData[i++] );
			data.listItemLabel.effColorID = int.Parse( strData[i++] );
			data.listItemLabel.isGradation = ( int.Parse( strData[i++] ) > 0 );
			data.listItemLabel.topGradationColorID = int.Parse( strData[i++] );
			data.listItemLabel.botGradationColorID = int.Parse( strData[i++] );

			// Add rather than the indexer, so a second row with the same kindID throws instead of
			// overwriting.
			dicData.Add(cid, data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// On a miss, logs an error that includes the current row count and returns null, so callers
	/// must null-check.
	/// </summary>
	public static StaffDefineKindData GetKindData( int UID )
	{
		StaffDefineKindData pStaffDefineKindData = null;
		if( false == Inst.dicData.TryGetValue( UID , out pStaffDefineKindData ) )
		{
			Debug.LogErrorFormat( "[StaffDefineKindTBL] - {0}, Input : UID : {1}" , Inst.ToString() , UID );
			return null;
		}

		return pStaffDefineKindData;
	}

	public static int			    gradeCount	= 5; // 동일 종족, 다른 성급, 최대 개수.
}
//==============================================================================================================================
public class StaffStatData
{
	/// <summary>
	/// position, grade and style are each one byte, which MakeKey relies on to keep the three parts
	/// in separate bit ranges.
	/// </summary>
	public byte position;
	public byte grade;
	public byte style;

	public int[] addStat;

	/// <summary>
	/// Computed on every read from the current fields, so changing position, grade or style after
	/// storing makes key differ from the dictionary key.
	/// </summary>
	public int key { get { return MakeKey(position, grade, style); } }
	
	/// <summary>
	/// Packs position into bits 16-23, grade into 8-15 and style into 0-7; position 2, grade 3,
	/// style 1 gives 131072 + 768 + 1 = 131841. Because each part is a byte, no two triples share a
	/// key.
	/// </summary>
	public static int MakeKey(byte position, byte grade, byte style)
	{
		return (position << 16) | (grade << 8) | (style);
	}
}
//==============================================================================================================================
public class StaffStatTBL : Singleton<StaffStatTBL>, ITable
{
	private Dictionary<int, StaffStatData> dicData;

	public StaffStatTBL() { dicData = new Dictionary<int, StaffStatData>(); }

	public override string ToString() { return string.Format( "[StaffStatTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		return LoadData( "Config", "Staff_Stat" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Each row is three byte columns followed by 13 stat columns, 16 in all; byte.Parse throws for
	/// values outside 0-255.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if (reader.Open(path, file) == false)
			return false;

		StaffStatData data;				// 테이블 데이타 포인터.
		string[] strData;
		int		  i;									// Loop Var

		while( true )
		{
			if (reader.ReadLine(out strData) == false)
				break;

			i = 0;

			data = new StaffStatData();

			data.position = byte.Parse( strData[i++] );
			data.grade = byte.Parse(strData[i++]);
			data.style = byte.Parse( strData[i++] );
			// Fourteen slots are filled from thirteen stat columns; slot 8 has no column of its
			// own.
			data.addStat = new int[14];
			data.addStat[0] = int.Parse( strData[i++] );
			data.addStat[1] = int.Parse( strData[i++] );
			data.addStat[2] = int.Parse( strData[i++] );
			data.addStat[3] = int.Parse( strData[i++] );
			data.addStat[4] = int.Parse( strData[i++] );
			data.addStat[5] = int.Parse( strData[i++] );
			data.addStat[6] = int.Parse( strData[i++] );
			data.addStat[7] = int.Parse( strData[i++] );
			// Slot 8 copies slot 7, so the two always match; the next column goes to slot 9.
			data.addStat[8] = data.addStat[7];
			data.addStat[9] = int.Parse( strData[i++] );
			data.addStat[10] = int.Parse( strData[i++] );
			data.addStat[11] = int.Parse( strData[i++] );
			data.addStat[12] = int.Parse( strData[i++] );
			data.addStat[13] = int.Parse( strData[i++] );

			// A repeated position/grade/style triple throws here.
			dicData.Add( data.key , data );

		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Rebuilds the same packed key that LoadData stored under; logs and returns null on a miss.
	/// </summary>
	public static StaffStatData GetData(byte position, byte grade , byte style)
	{
		int iKey = StaffStatData.MakeKey( position , grade , style );
		StaffStatData pStaffStatData = null;
		if( false == Inst.dicData.TryGetValue( iKey , out pStaffStatData ) )
		{
			Debug.LogErrorFormat( "[StaffStatTBL] - {0}, Input : position : {1}, grade : {2}, style : {3}" , Inst.ToString() , position , grade , style );
			return null;
		}
		return pStaffStatData;
	}
}
//==============================================================================================================================
public class StaffData
{
	/// <summary>
	/// staffNO is read from the first column, but the table keys rows on staffID.
	/// </summary>
	public int staffNO;
	public int staffID ;
	public byte position;
	public byte grade;
	public int teamNo;
	public int teamEffectType;
	public double teamEffectValue;
	public int teamEffectNameID;
	public PlayerName shortNameData;
	public PlayerName fullNameData;
	public PlayerName firstNameData;
	public PlayerName lastNameData;
	public string photoPath;
	public byte usable;

	public int detailInfoCareer;
	public int detailInfoChampionship;
	public int detailInfoAdvance;

	/// <summary>
	/// Each name property calls GetString on the stored PlayerName at every access; nothing is
	/// cached here.
	/// </summary>
	public string shortName {  get { return shortNameData.GetString(); } }
	public string fullName { get { return fullNameData.GetString(); } }
	public string firstName { get { return firstNameData.GetString(); } }
	public string lastName { get { return lastNameData.GetString(); } }
}
//==============================================================================================================================
public class StaffTBL : Singleton<StaffTBL>, ITable
{
	private Dictionary<int, StaffData> dicData;

	public StaffTBL() { dicData = new Dictionary<int, StaffData>(); }

	public override string ToString() { return string.Format( "[StaffTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		// Unlike the other tables, this one reads from "data" rather than "Config".
		return LoadData( "data", "Staff" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Each row holds 17 columns in the order parsed below.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if (reader.Open(path, file) == false)
			return false;

		StaffData data;				// 테이블 데이타 포인터.
		string[] strData;
		int		  i;									// Loop Var

		while ( true )
		{
			if (reader.ReadLine(out strData) == false)
				break;

			i = 0;

			data = new StaffData();

			data.staffNO	= int.Parse(strData[i++]);
			data.staffID	= int.Parse(strData[i++]);
			data.position	= byte.Parse(strData[i++]);
			data.grade		= byte.Parse(strData[i++]);
			data.teamNo		= int.Parse(strData[i++]);
			data.teamEffectType = int.Parse(strData[i++]);
			// Parsed with the invariant culture, so "0.5" reads the same under any device locale.
			// The value passes through float, so it carries float precision before being widened
			// to double.
			data.teamEffectValue = float.Parse(strData[i++], CultureInfo.InvariantCulture);
			data.teamEffectNameID = int.Parse(strData[i++]);
			// Each name column is an int id handed to the PlayerName constructor; the text comes
			// from GetString later.
			data.shortNameData = new PlayerName( int.Parse(strData[i++]) );
			data.fullNameData = new PlayerName( int.Parse( strData[i++] ) );
			data.firstNameData = new PlayerName(int.Parse(strData[i++]));
			data.lastNameData = new PlayerName(int.Parse(strData[i++]));
			data.photoPath	= strData[i++];
			data.usable = byte.Parse( strData[i++] );

			data.detailInfoCareer = int.Parse(strData[i++]);
			data.detailInfoChampionship = int.Parse(strData[i++]);
			data.detailInfoAdvance = int.Parse(strData[i++]);

			// Keyed by staffID, the second column; duplicate staffIDs throw.
			dicData.Add(data.staffID, data);
		}

		reader.Close();
		return true;
	}

	public static StaffData GetData(int staffID)
	{
		StaffData pStaffData = null;
		if( false == Inst.dicData.TryGetValue( staffID, out pStaffData ) )
		{
			Debug.LogErrorFormat( "[StaffTBL] - {0}, Input : staffID : {1}" , Inst.ToString() , staffID );
			return null;
		}

		return pStaffData;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so a caller that adds or removes entries changes
	/// what GetData finds.
	/// </summary>
	public static Dictionary<int, StaffData> GetDataList()
	{
		return Inst.dicData;
	}
}
//==============================================================================================================================
public class StaffTradeCountData
{
	public int kindID;
	public int maxCount;	// 최대 교환 가능 수치.
	public int useCount;	// 현재 교환 횟수.
	public int resultCount;	// 현재 교환 횟수에 해당하는 교환 상품 수.

	public byte reofferCostType;			// 재제안 비용 재화 타입. 1. 다이아
	public int reofferCost;					// 재제안 비용.
	public int reofferResultCount;			// 재제안 후, 결과 교환 상품 수.

	public int key { get { return MakeKey(kindID, useCount); } }

	/// <summary>
	/// Shifts useCount left by 8 and ORs in kindID: kindID 5 with useCount 2 gives 512 | 5 = 517. A
	/// kindID of 256 or more would overlap the useCount bits; both lookups take kindID as a byte.
	/// </summary>
	public static int MakeKey(int kindID, int useCount)
	{
		return (useCount << 8) | kindID;
	}
}
//==============================================================================================================================
public class StaffTradeCountTBL : Singleton<StaffTradeCountTBL>, ITable
{
	/// <summary>
	/// Keyed by the packed kindID/useCount value, so one kind has one row per use count.
	/// </summary>
	private Dictionary<int, StaffTradeCountData> dicData;

	public StaffTradeCountTBL() { dicData = new Dictionary<int, StaffTradeCountData>(); }

	public override string ToString() { return string.Format( "[StaffTradeCountTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		return LoadData( "Config", "Staff_TradeCount" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if( reader.Open( path, file ) == false )
			return false;

		StaffTradeCountData data;					// 테이블 데이타 포인터.
		string[] strData;
		int		  i;								// Loop Var

		while( true )
		{
			if( reader.ReadLine( out strData ) == false )
				break;

			i = 0;
			data = new StaffTradeCountData();

			data.kindID = int.Parse( strData[i++] );
			data.maxCount = int.Parse( strData[i++] );
			data.useCount = int.Parse( strData[i++] );
			data.resultCount = int.Parse( strData[i++] );
			data.reofferCostType = byte.Parse( strData[i++] );
			data.reofferCost = int.Parse( strData[i++] );
			data.reofferResultCount = int.Parse( strData[i++] );

			// A repeated kindID/useCount pair throws here.
			dicData.Add( data.key, data );
		}

		reader.Close();
		return true;
	}

	// 현재 교환 횟수 입력 시, 교환 상품 수를 반환.
	public static StaffTradeCountData GetOfferData(byte kindID, int useCount)
	{
		// Unlike the other lookups, a miss here logs nothing and just returns null.
		StaffTradeCountData pStaffTradeCountData = null;
		int iKey = StaffTradeCountData.MakeKey(kindID, useCount);
		if( false == Inst.dicData.TryGetValue( iKey, out pStaffTradeCountData ) )
		{
			return null;
		}
		return pStaffTradeCountData;
	}

	// 교환 상품 수 입력 시, 최소 사용 횟수를 반환.
	public static StaffTradeCountData GetReofferData( byte kindID , int resultCount )
	{
		// 입력받은 결과 개수에 대한 현재 사용횟수 찾기.
		StaffTradeCountData pResultData = null;
		// Linear scan over every row. If several rows share the kind and resultCount, only the
		// first one met in enumeration is used.
		foreach( var item in Inst.dicData )
		{
			if( kindID == item.Value.kindID && resultCount == item.Value.resultCount )
			{
				pResultData = item.Value;
				break;
			}
		}

		// No row with that result count means null before the second lookup.
		if( pResultData == null )
			return null;

		// 재제안 정보 가져오기.
		StaffTradeCountData pStaffTradeCountData = null;
		// The matched row's reofferResultCount is used as the useCount part of the key. For
		// example, kind 3 with reofferResultCount 2 looks up (2 << 8) | 3 = 515, the row for use
		// count 2.
		int iKey = StaffTradeCountData.MakeKey( kindID , pResultData.reofferResultCount );
		if( false == Inst.dicData.TryGetValue( iKey , out pStaffTradeCountData ) )
		{
			return null;
		}
		return pStaffTradeCountData;
	}

	public static int			    MAX_COUNT					= 5;
	public static int				MIN_COUNT					= 3;
}
