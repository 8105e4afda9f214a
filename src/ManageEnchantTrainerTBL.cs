/*
 * Loads the enchant trainer table into a byte-keyed dictionary on the singleton and serves lookups
 * from it. Initialize must run before dic or TryGetData find anything, and Destroy empties the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ManageEnchantTrainerTBL : Singleton<ManageEnchantTrainerTBL>, ITable
{
    //===============================================================
    private Dictionary<byte, EnchantTrainerData> dicData	=	new Dictionary<byte, EnchantTrainerData>();		// 엔첸트 가능 건물

	//===============================================================
    public ManageEnchantTrainerTBL()
    {
		dicData	=	new Dictionary<byte, EnchantTrainerData>();
	}

    //===============================================================
    // 접근자
    //---------------------------------------------------------------
    public static Dictionary<byte, EnchantTrainerData> dic  { get { return Inst.dicData; } }

    //===============================================================
    public override string ToString()
    {
        return string.Format("[EnchantTrainer table] Count {0}", dicData.Count);
    }

    //===============================================================
    public bool Initialize()
    {
        return LoadData(ClientDefine.STR_TABLE_PATH, ClientDefine.STR_ENCHANT_TRAINER_TABLE);
    }

    //===============================================================
    public void Destroy()
    {
        dicData.Clear();
    }

    //===============================================================
	private bool LoadData(string path, string file)
    {
        TableReader table = new TableReader();
        if (table.Open(path, file) == false)
            return false;

        try
        {
            int					idx;
			EnchantTrainerData  data;
			int					tmpInt;
			byte				tmpByte;

			string[] lineString;
			bool invalidColumn = false;
			while (table.ReadLine(out lineString))
			{
				idx         = 0;
				tmpInt      = int.Parse(lineString[idx++]);
				tmpByte     = byte.Parse(lineString[idx++]);
                // Columns are read by position as an int, a byte, then an int. A short row throws
                // IndexOutOfRangeException, and a non-numeric or out-of-range value throws from
                // Parse.
                data		= new EnchantTrainerData(tmpInt,tmpByte,int.Parse(lineString[idx++]));

				// Add throws on a repeated grade, so each grade may appear only once in the table.
				dicData.Add(data.grade, data);
            }

            return invalidColumn == false;
        }
        catch (Exception ex)
        {
            // Any failure is logged and rethrown, so Initialize raises the exception instead of
            // returning false, and rows added before the failure stay in dicData.
            Debug.LogError(ex);
            throw ex;
        }
    }
    public static bool TryGetData(byte grade, out EnchantTrainerData data)
    {
		if (Inst.dicData.TryGetValue(grade, out data))
		{
			return true;
		}
		data = null;
		return false;
	}
}
