/*
 * Loads special-ball definitions from HomerunSpecialBall.table into a dictionary keyed by each
 * row's UID and answers queries about them. GetData looks a ball up by UID,
 * IsExistSpecialBallDataByGroupID tests whether any ball belongs to a group, and GetBallType picks
 * the first ball in a group whose appearance conditions all hold for the current game state. The
 * dictionary is filled by Initialize and emptied by Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

//HomerunSpecialBallTBL
//이 파일은 CSTableLoader.exe 도구로 자동 생성됩니다.
/// <summary>
/// 항목별 설정 클래스
/// </summary>
public class HomerunSpecialBallData
{
    //특수구 그룹 ID
    public int specialBallGroupID;

    //특수구 종류
    public int specialBallKind;

    //특수구 UID
    public int specialBallUID;

    //특수구 이름
    public string specialBallName;

    //효과 번호 1
    public int specialBallEffect1;

    //효과 번호 2
    public int specialBallEffect2;

    //효과 번호 3
    public int specialBallEffect3;

    //등장 콤보 수
    public int specialBallApperarCombo;

    //등장 포인트
    public int specialBallApperarPoint;

    //등장 시간(분 기준)
    public int specialBallApperarTime;

    //등장 홈런 수
    public int specialBallApperarHomerun;

    //등장 확률
    public int specialBallApperarProbability;
}


/// <summary>
/// 데이터 테이블 클래스
/// </summary>
public class HomerunSpecialBallTBL : Singleton<HomerunSpecialBallTBL>, ITable
{
    private Dictionary<int, HomerunSpecialBallData> dicData;

    public HomerunSpecialBallTBL()
    {
        dicData = new Dictionary<int, HomerunSpecialBallData>();
    }

    public override string ToString()
    {
        return string.Format("HomerunSpecialBallTBL 데이터 수 : {0}", dicData.Count);
    }

    /// <summary>
    /// 테이블 초기화
    /// </summary>
    /// <returns></returns>
    public bool Initialize()
    {
        return LoadData(@"Table/", @"HomerunSpecialBall.table");
    }

    /// <summary>
    /// 테이블 초기화 해제
    /// </summary>
    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader rd = new TableReader();

        if (!rd.Open(path, file))
            return false;

				string[] values;
        HomerunSpecialBallData tmpData = null;
        int column;
				while( rd.ReadLine(out values) )
				{
	            tmpData = new HomerunSpecialBallData();

	            column = 0;
	            tmpData.specialBallGroupID = int.Parse(values[column++]);
	            tmpData.specialBallKind = int.Parse(values[column++]);
	            tmpData.specialBallUID = int.Parse(values[column++]);
	            // The name column is kept as raw text; the other eleven of the twelve columns are
	            // parsed as ints.
	            tmpData.specialBallName = values[column++];
	            tmpData.specialBallEffect1 = int.Parse(values[column++]);
	            tmpData.specialBallEffect2 = int.Parse(values[column++]);
	            tmpData.specialBallEffect3 = int.Parse(values[column++]);
	            tmpData.specialBallApperarCombo = int.Parse(values[column++]);
	            tmpData.specialBallApperarPoint = int.Parse(values[column++]);
	            tmpData.specialBallApperarTime = int.Parse(values[column++]);
	            tmpData.specialBallApperarHomerun = int.Parse(values[column++]);
	            tmpData.specialBallApperarProbability = int.Parse(values[column++]);

	            // Dictionary.Add throws on a repeated UID, so each UID must be unique in the file.
	            dicData.Add(tmpData.specialBallUID, tmpData);
				}

        rd.Close();

        return true;
    }

    public static HomerunSpecialBallData GetData(int uID)
    {
        HomerunSpecialBallData data = null;
        // A missing UID logs an error and returns null, so callers must null-check the result.
        if (!Inst.dicData.TryGetValue(uID, out data)) Debug.LogErrorFormat("[{0}] Not Exist table data! UID = {1}", Singleton<HomerunSpecialBallTBL>.Inst.ToString(), uID);

        return data;
    }


    public static bool IsExistSpecialBallDataByGroupID(int specialBallGroupID)
    {
        foreach (KeyValuePair<int, HomerunSpecialBallData> pair in Inst.dicData)
        {
            if (pair.Value.specialBallGroupID != specialBallGroupID)
                continue;
            
            return true;
        }
        
        return false;
    }

    public static int GetBallType(int specialBallGroupID, int homerunCount, int combo, int point, int time, int probability)
    {
        foreach (KeyValuePair<int, HomerunSpecialBallData> pair in Inst.dicData)
        {
            // A zero in any appearance column means that condition is ignored. Otherwise combo and
            // homerun count must equal the configured values, point and time must be below their
            // thresholds, and the probability argument must exceed the configured probability.
            // With combo 5, point 1000 and probability 30, a call with combo 5, point 800 and
            // probability 45 selects the ball, while point 1000 or probability 30 skips it.
            if (pair.Value.specialBallGroupID != specialBallGroupID ||
                pair.Value.specialBallApperarCombo != 0  && pair.Value.specialBallApperarCombo != combo ||
                pair.Value.specialBallApperarPoint != 0  && pair.Value.specialBallApperarPoint <= point ||
                pair.Value.specialBallApperarTime != 0   && pair.Value.specialBallApperarTime <= time ||
                pair.Value.specialBallApperarHomerun != 0 && pair.Value.specialBallApperarHomerun != homerunCount ||
                pair.Value.specialBallApperarProbability != 0 && probability <= pair.Value.specialBallApperarProbability)
            {
                continue;
            }

            // Returns the matching row's UID, the dictionary key, not its kind, and -1 when no row
            // qualifies; when several rows qualify, the result depends on dictionary enumeration
            // order.
            return pair.Key;
        }

        return -1;
    }
}
