/*
 * Loads per-part appearance data from a table into a dictionary keyed by part UID. Each row
 * supplies year, team, scale, motion and texture names, body/pants/cap/helmet types, and two
 * 21-slot equipment arrays. LoadData fills a PlayerPartsData column by column. GetData looks the
 * UID up in the Singleton<PlayerPartsTBL>.Inst instance, and logs and returns null when the UID is
 * unknown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of playerparts.tbl. The two equipment arrays are allocated with 21 slots each, and
/// LoadData reads exactly that many columns for each array.
/// </summary>
public class PlayerPartsData
{
    public int      nPartUID;           //일련번호.  (월_(잠시숨김)시즌_플레이어번호_블록번호or버젼번호
    public int      nYear;              //연도
    public int      nTeam;              //팀구분 
    public string   szName;             //파츠명(참조)
    public int      nScaleUID;          //크기구분n
    public string   szMotion_B_L;       //투수/야수, 타격왼손용
    public string   szMotion_B_R;       //투수/야수, 타격오른손용
    public string   szMotion_P;         //투수/야수, 투구
    public string   szNameTexture;      //등번호, 이름 텍스쳐

    //파츠들(팀공용)
    public int      nBodyType;          //몸
    public int      nPantsType;         //바지
    public int      nCapType;           //모자 (얼굴가림 삭제)
    public int      nHelmetType;        //헬멧 (얼굴보호대 포함)

    //투수 공격장구(선수별)
    public int[]    nAtkEquip = new int[21];

    //Gk or 야수 수비장구(선수별)
    public int[]    nDefEquip = new int[21];

    /// <summary>
    /// True only when the helmet column equals the numeric value of HelmetType.FaceGuard.
    /// </summary>
    public bool isFaceGuardHelmet
    {
        get { return nHelmetType == (int)HelmetType.FaceGuard; }
    }
};


public class PlayerPartsTBL : Singleton<PlayerPartsTBL>, ITable
{
    private Dictionary<int, PlayerPartsData> dicData;

    public PlayerPartsTBL()        
    {
        dicData = new Dictionary<int, PlayerPartsData>();
    }

    /// <summary>
    /// The tag printed here reads PlayerPositionTBL, so error lines logged by GetData carry that
    /// label.
    /// </summary>
    public new string ToString()
    {
        return string.Format("<PlayerPositionTBL>\ndicData.Count : {0}\n", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(SystemDefine.szTablePath, "playerparts.tbl");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// The row layout is 13 scalar columns followed by the attack and defence arrays, 55 columns in
    /// total at the current array sizes. A short row, a non-numeric value in an int column, or a
    /// duplicate nPartUID throws and ends the load.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] szWord;
        PlayerPartsData instance;
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        while (reader.ReadLine(out szWord))
        {
            instance = new PlayerPartsData();

            int i = 0;
            instance.nPartUID = int.Parse(szWord[i++]);
            instance.nYear = int.Parse(szWord[i++]);
            instance.nTeam = int.Parse(szWord[i++]);
            instance.szName = szWord[i++];
            instance.nScaleUID = int.Parse(szWord[i++]);
            instance.szMotion_B_L = szWord[i++];
            instance.szMotion_B_R = szWord[i++];
            instance.szMotion_P = szWord[i++];
            instance.szNameTexture = szWord[i++];
            instance.nBodyType = int.Parse(szWord[i++]);

            instance.nPantsType = int.Parse(szWord[i++]);
            instance.nCapType = int.Parse(szWord[i++]);
            instance.nHelmetType = int.Parse(szWord[i++]);

            // The loops continue from i, which is 13 after the scalar columns. Attack slots
            // therefore take columns 13–33 and defence slots 34–54. Resizing either array shifts
            // every column that follows it.
            int j = 0;
            for (j = 0; j < instance.nAtkEquip.Length; ++j)
                instance.nAtkEquip[j] = int.Parse(szWord[i++]);

            for (j = 0; j < instance.nDefEquip.Length; ++j)
                instance.nDefEquip[j] = int.Parse(szWord[i++]);

            dicData.Add(instance.nPartUID, instance);            
        }

        reader.Close();

        return true;
    }

    public static PlayerPartsData GetData(int nPartsUID)
    {
        PlayerPartsData instance = null;

        // An unknown UID logs and returns null, so callers must check the result.
        if (!Singleton<PlayerPartsTBL>.Inst.dicData.TryGetValue(nPartsUID, out instance))
        {
            Debug.LogErrorFormat("{0} Invalid param nPartsUID({1})", Singleton<PlayerPartsTBL>.Inst.ToString(), nPartsUID);
            return null;
        }

        return instance;
    }
}
