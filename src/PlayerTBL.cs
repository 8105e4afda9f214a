using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

//==============================================================================================================================
/// <summary>
/// The player table: one PlayerData a row, keyed by playerID. Columns: playerID, playerNO, teamID,
/// teamNo, kind, year, mainPosition, hand, partsID, hitParamID, hideOff, photo, the four name
/// string IDs (name, full, first, last), then the PlayerAddStat values, the fitness of each
/// PlayerPosition and the PlayerBaseRecord values, each in its enum order.
/// </summary>
public class PlayerTBL : Singleton<PlayerTBL>, ITable
{
	private Dictionary<int, PlayerData> dicData;

	public PlayerTBL() { dicData = new Dictionary<int, PlayerData>(); }

	public override string ToString() { return string.Format( "[PlayerTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		return LoadData( "data", "Player" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if (reader.Open(path, file) == false)
			return false;

		PlayerData data;				// 테이블 데이타 포인터.
		string[] strData;
		int		  i;									// Loop Var

		while ( true )
		{
			if (reader.ReadLine(out strData) == false)
				break;

			i = 0;

			data = new PlayerData();

			data.playerID		= int.Parse(strData[i++]);
			data.playerNO		= int.Parse(strData[i++]);
			data.teamID			= int.Parse(strData[i++]);
			data.teamNo			= int.Parse(strData[i++]);
			data.kind			= int.Parse(strData[i++]);
			data.year			= int.Parse(strData[i++]);
			data.mainPosition	= int.Parse(strData[i++]);
			data.hand			= (PlayerHand)int.Parse(strData[i++]);
			data.partsID		= int.Parse(strData[i++]);
			data.hitParamID		= int.Parse(strData[i++]);
			data.hideOff		= int.Parse(strData[i++]);
			data.playerPhoto	= strData[i++];
			data.nameData		= new PlayerName(int.Parse(strData[i++]));
			data.fullNameData	= new PlayerName(int.Parse(strData[i++]));
			data.firstNameData	= new PlayerName(int.Parse(strData[i++]));
			data.lastNameData	= new PlayerName(int.Parse(strData[i++]));

			for (int n = 0; n < data.stat.Length; ++n)
				data.stat[n] = int.Parse(strData[i++]);

			for (int n = 0; n < data.positionStat.Length; ++n)
				data.positionStat[n] = int.Parse(strData[i++]);

			for (int n = 0; n < data.baseRecord.Length; ++n)
				data.baseRecord[n] = float.Parse(strData[i++], CultureInfo.InvariantCulture);

			// A repeated playerID throws, which aborts the whole load.
			dicData.Add(data.playerID, data);
		}

		reader.Close();
		return true;
	}

	public static PlayerData GetData(int playerID)
	{
		PlayerData pPlayerData = null;
		if( false == Inst.dicData.TryGetValue( playerID, out pPlayerData ) )
		{
			Debug.LogErrorFormat( "[PlayerTBL] - {0}, Input : playerID : {1}" , Inst.ToString() , playerID );
			return null;
		}

		return pPlayerData;
	}

	public static int GetCount()
	{
		return Inst.dicData.Count;
	}

	/// <summary>
	/// The table's own dictionary, not a copy.
	/// </summary>
	public static Dictionary<int, PlayerData> GetPlayerDataList()
	{
		return Inst.dicData;
	}
}
