/*
 * Loads a pitch-definition table into a dictionary keyed by the row's first column and answers
 * lookups by player ID. Initialize hands the table path and file name to LoadData, which parses
 * each row from TableReader into a PlayerDefinePitch in a fixed column order. Destroy empties the
 * dictionary. GetData reads the dictionary of Singleton<PlayerDefinePitchTBL>.Inst, so lookups
 * only find rows after Initialize has run on that instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Globalization;

using PlayerID = System.Int32;

public class PlayerDefinePitchTBL : Singleton<PlayerDefinePitchTBL>, ITable
{
    private Dictionary<int, PlayerDefinePitch> dicData;

    public PlayerDefinePitchTBL()
    {
        dicData = new Dictionary<int, PlayerDefinePitch>();
    }

    public new string ToString()
    {
        return string.Format("<PlayerDefinePitchTBL>\ndicData.Count : {0}\n", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(SystemDefine.szTablePath, "playerdefinepitch.tbl");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// Columns are read strictly by position: uID, korName, stringID, commonStrID, two icon
    /// strings, eight byte columns, then four floats, 18 in all. A short row throws on indexing, a
    /// value outside 0–255 throws from byte.Parse, and a repeated uID throws from Dictionary.Add.
    /// None of these is caught here, so the exception leaves the method.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] szWord;
        PlayerDefinePitch instance;
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        while (reader.ReadLine(out szWord))
        {            
            instance = new PlayerDefinePitch();

            int i = 0;
            instance.uID = int.Parse(szWord[i++]);
            instance.korName = szWord[i++];
            instance.stringID = int.Parse(szWord[i++]);
            instance.commonStrID = int.Parse(szWord[i++]);
            // icon,
            instance.icon = szWord[i++];
            // icon2,
            instance.icon2 = szWord[i++];
            instance.pitchGroup = byte.Parse(szWord[i++]);
            instance.pitchTurn = byte.Parse(szWord[i++]);
            instance.pitchTurnCount4055 = byte.Parse(szWord[i++]);
            instance.pitchTurnCount5670 = byte.Parse(szWord[i++]);
            instance.pitchTurnCount7185 = byte.Parse(szWord[i++]);
            instance.pitchTurnCount86100 = byte.Parse(szWord[i++]);
            instance.pitchTurnCount101120 = byte.Parse(szWord[i++]);
            instance.pitchTurnCount121150 = byte.Parse(szWord[i++]);
            // The floats are parsed with the invariant culture, so "0.5" reads as 0.5 whatever the
            // device locale is.
            instance.pitchStartX100 = float.Parse(szWord[i++], CultureInfo.InvariantCulture);
            instance.pitchStartX40 = float.Parse(szWord[i++], CultureInfo.InvariantCulture);
            instance.pitchStartY100 = float.Parse(szWord[i++], CultureInfo.InvariantCulture);
            instance.pitchStartY40 = float.Parse(szWord[i++], CultureInfo.InvariantCulture);

            dicData.Add(instance.uID, instance);
        }

        reader.Close();

        return true;
    }

    public static PlayerDefinePitch GetData(PlayerID playerID)
    {
        // IDs of 0 or less return null at once and log nothing, unlike an unknown positive ID.
        if (playerID < 1)
        {
            return null;
        }

        PlayerDefinePitch instance = null;

        // A positive ID that is not in the table logs the table's ToString text and returns null,
        // so callers must check for null.
        if (!Singleton<PlayerDefinePitchTBL>.Inst.dicData.TryGetValue(playerID, out instance))
        {
            Debug.LogErrorFormat("{0} Invalid param playerID({1})", Singleton<PlayerDefinePitchTBL>.Inst.ToString(), playerID);
            return null;
        }

        return instance;
    }
}
