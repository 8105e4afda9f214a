/*
 * Loads synergy definitions into a singleton list. Each definition has an enchant range and up to
 * eight member player IDs, and the loader also collects the distinct positive years it sees. After
 * loading, definitions are sorted by orderNo and years newest first. SynergyData.IsSatisfy tests
 * one player against the enchant limits and the member list. CompareOrderNoEx orders usable
 * entries first, then larger playerCount, then orderNo. usableSynergy and playerCount are not set
 * by the loader.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Synergy
{
	/// <summary>
	/// Holds one member slot of a synergy: the player ID and a lineup flag, which starts false.
	/// </summary>
	public class PlayerInfo
	{
		public PlayerInfo(int _playerID)
		{
			playerID = _playerID;
			isLineup = false;
		}

		public int playerID { get; set; }
		public bool isLineup	{ get; set; }
	}
}

//====================================================================
//
// 選手的データー
//
//====================================================================
public class SynergyData
{
	public int		uID;
	public int		skillUID;
	public int		year;							//年度
	public int		orderNo;						//表示番号
	public int		enchant_min;					//使えるエンチャント値最小
	public int		enchant_max;					//使えるエンチャント値最大
	public List<Synergy.PlayerInfo>	lstPlayers;		//対象選手リスト
	public bool		usableSynergy;					//振り分け済
	public int		playerCount;					//選手人数
	
	//==========================================================
	//
	// コンストラクタ
	//
	//==========================================================
	public SynergyData()
	{
		lstPlayers = new List<Synergy.PlayerInfo>();
	}

	//==========================================================
	//
	// プロパティ
	//
	//==========================================================
	public int lstCount
	{
		get
		{
			// Reports 0 instead of throwing when the list is null.
			return lstPlayers == null ? 0 : lstPlayers.Count;
		}
	}

	public bool IsSatisfy(PlayerBase pBase)
	{
		// A limit of zero or less disables that bound. For example, min 0 and max 5 accepts any
		// enchant up to 5.
		if (0 < enchant_min)
		{
			if (pBase.playerEnchant < enchant_min)
			{
				return false;
			}
		}

		if (0 < enchant_max)
		{
			if (pBase.playerEnchant > enchant_max)
			{
				return false;
			}
		}

		bool bRet = false;
		// The scan continues past a match, and the result is true if any entry has the player's
		// ID. An empty member list gives false.
		foreach (Synergy.PlayerInfo lp in lstPlayers)
		{
			if(pBase.playerID != lp.playerID)
			{
				continue;
			}

			bRet = true;
		}

		return bRet;
	}
	
	//==========================================================
	//
	// 比較関数
	//
	//==========================================================
	public static int CompareOrderNo(SynergyData left, SynergyData right)
	{
		//順番順ソート
		if (left.orderNo > right.orderNo)
		{
			return 1;
		}
		else if (left.orderNo < right.orderNo)
		{
			return -1;
		}
		return 0;
	}

	//==========================================================
	//
	// 比較関数
	//
	//==========================================================
	public static int CompareUsebleSynergy(SynergyData left, SynergyData right)
	{
		//順番順ソート
		if (left.usableSynergy != right.usableSynergy)
		{
			// Usable entries sort before unusable ones, and equal flags tie.
			if (left.usableSynergy == true)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	//==========================================================
	//
	// 比較関数
	//
	//==========================================================
	public static int CompareInCompleteCount(SynergyData left, SynergyData right)
	{
		//順番順ソート
		if (left.playerCount > right.playerCount)
		{
			// Descending, so an entry with more players sorts ahead.
			return -1;
		}
		else if (left.playerCount < right.playerCount)
		{
			return 1;
		}
		return 0;
	}


	public static int CompareOrderNoEx(SynergyData left, SynergyData right)
	{
		// For example, two usable entries with playerCount 3 and 2 put the 3 first whatever their
		// orderNo is. Only full ties fall through to orderNo.
		int result = CompareUsebleSynergy(left, right);
		if(result == 0)
		{
			result = CompareInCompleteCount(left, right);
			if(result == 0)
			{
				result = CompareOrderNo(left, right);
			}
		}

		return result;
	}
}

//====================================================================
//
// 選手的データーインデックス
//
//====================================================================
public class PlayerSynergyTBL : Singleton<PlayerSynergyTBL>, ITable
{
	//==========================================================
	//
	// メンバー変数
	//
	//==========================================================
	List<SynergyData> lstData;

	//==========================================================
	//
	// コンストラクタ
	//
	//==========================================================
	public PlayerSynergyTBL()
	{
		lstData = new List<SynergyData>();
		// Assigned through the private setter, so outside code can read the list but not replace
		// it.
		yearList = new List<int>();
	}

	private List<int> _yearList;
	public List<int> yearList
	{
		get { return _yearList; }
		private set { _yearList = value; }
	}

	//==========================================================
	//
	// ToString
	//
	//==========================================================
	public new string ToString()
	{
		return string.Format("PlayerSynergyTBLリスト数 {0}", lstData.Count);
	}

	//==========================================================
	//
	// Create〜Destroy
	//
	//==========================================================
	/// <summary>
	/// 生成
	/// </summary>
	/// <returns></returns>
	public bool Initialize()
	{
		if (LoadData("TextData/", "PlayerSynergy.tbl") == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	/// <returns></returns>
	public void Destroy()
	{
		// Only the definitions are cleared and yearList keeps its values. A reload adds no
		// duplicate years because AddYearList checks Contains.
		lstData.Clear();
	}


	//==========================================================
	//
	// データ読込
	//	
	//==========================================================
	/// <summary>
	/// データ読込
	/// </summary>
	/// <param name="path">フォルダ名</param>
	/// <param name="file">ファイル名</param>
	/// <returns></returns>
	private bool LoadData(string path, string file)
	{
		//データ読込開始
		TableReader reader = new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		//値取得文字列
		string[] data;

		while (true)
		{
			//1行読込
			if (reader.ReadLine(out data) == false)
			{
				break;
			}

			//読込用構造体生成
			SynergyData pData = new SynergyData();
			int nNo = 0;

			pData.uID = int.Parse(data[nNo++]);
			pData.skillUID = int.Parse(data[nNo++]);
			pData.year = int.Parse(data[nNo++]);
			pData.orderNo = int.Parse(data[nNo++]);
			pData.enchant_min = int.Parse(data[nNo++]);
			pData.enchant_max = int.Parse(data[nNo++]);

			// Eight player columns follow the six fixed ones, so each row needs 14 fields. IDs of
			// zero or less are empty slots and are skipped, so lstPlayers may hold fewer than
			// eight.
			for (int i = 0; i < 8; i++)
			{
				int playerID = int.Parse(data[nNo++]);
				if (0 < playerID)
				{
					pData.lstPlayers.Add(new Synergy.PlayerInfo(playerID));
				}
			}

			AddYearList(pData.year);
			lstData.Add(pData);
		}

		//正常終了
		lstData.Sort(SynergyData.CompareOrderNo);
		// Sorts newest first. For example, years 3, 1 and 2 become 3, 2, 1.
		yearList.Sort(CompareByYear);
		reader.Close();
		return true;
	}

	/// <summary>
	/// 年リストに過去存在していなければ追加
	/// </summary>
	/// <param name="year"></param>
	void AddYearList(int year)
	{
		// A year of zero or less is not listed, but its row is still added to lstData.
		if(0 < year)
		{
			if(false == yearList.Contains(year))
			{
				yearList.Add (year);
			}
		}
	}

	int CompareByYear(int left, int right)
	{
		if (left > right)
		{
			return -1;
		}
		else if (left < right)
		{
			return 1;
		}
		return 0;
	}


	//==========================================================
	//
	// 値の受け渡し
	//	
	//==========================================================

	/// <summary>
	/// シグレデーター取得
	/// </summary>
	/// <returns></returns>
	public static List<SynergyData> GetDataList()
	{
		// Returns the table's own list, so a caller that sorts or edits it changes the data every
		// other caller sees.
		return Singleton<PlayerSynergyTBL>.Inst.lstData;
	}

	/// <summary>
	/// データ取得
	/// </summary>
	/// <param name="uID"></param>
	/// <returns></returns>
	public static SynergyData GetData(int uID)
	{
		// Returns the first entry with that uID. If none matches, it logs an error with the
		// table's count and returns null.
		foreach (SynergyData result in Singleton<PlayerSynergyTBL>.Inst.lstData)
		{
			if (result.uID == uID)
			{
				return result;
			}
		}

		Debug.LogErrorFormat("{0} 選手のデーターが見つかりません。 playerID={1}", Singleton<PlayerSynergyTBL>.Inst.ToString(), uID);
		return null;
	}
}
