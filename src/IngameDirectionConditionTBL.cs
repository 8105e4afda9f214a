/*
 * Reads direction-condition rows from the "IngameDirectionCondition" table file and groups them in
 * two levels: first by IngameDirectionType, then by link number. Each link holds a list of rows in
 * file order. GetData returns the inner dictionary for one type, and callers choose a link and
 * walk its list themselves. AddData is public, so rows added after loading go into the same
 * structure.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class IngameDirectionConditionData
{
    // ID
    public IngameDirectionType type;
    public int directionLink;

    // 연출타입
    public string camType;
    public int camTarget;
    public float directionTime;
    public int motionPlayer;
    public string motion;
    public int motionMin;
    public int motionMax;
    public int situationID;
    /// <summary>
    /// condition and conditionValue are filled as three pairs read alternately from the row:
    /// condition, value, condition, value, condition, value.
    /// </summary>
    public int[] condition;
    public int[] conditionValue;
    /// <summary>
    /// Stays IngameDirectionType.Max when the row's next-direction cell has fewer than two
    /// characters.
    /// </summary>
    public IngameDirectionType nextDirection;
    public int probability;
}

public class IngameDirectionConditionTBL : Singleton<IngameDirectionConditionTBL>, ITable
{
    // KEY : DirectionConditionType, Value : Dictionary<LinkID, DirectionConditionData>
    Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>> dicData;

    public IngameDirectionConditionTBL()
    {
        dicData = new Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>>();
    }

    public override string ToString()
    {
        return string.Format("IngameDirectionConditionTBL Count:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Table", "IngameDirectionCondition");
    }

    public void Destroy()
    {
        // Initialize does not clear the data first, so calling it again without Destroy appends
        // every row a second time.
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        string type;
        string[] szData;
        IngameDirectionConditionData data;
        int nData;
        int value;

        if (reader.Open(path, file) == false)
            return false;

        while (reader.ReadLine(out szData))
        {
            data = new IngameDirectionConditionData();

            nData = 0;

            //연출 종류 문자열
            type = szData[nData++];

            // Cells are consumed strictly left to right through nData. A row needs 18 cells: ten
            // fields, six condition cells, the next direction and the probability.
            data.directionLink = int.Parse(szData[nData++]);

            data.camType = szData[nData++];
            data.camTarget = int.Parse(szData[nData++]);

            data.directionTime = float.Parse(szData[nData++], CultureInfo.InvariantCulture);

            data.motionPlayer = int.Parse(szData[nData++]);
            data.motion = szData[nData++];
            data.motionMin = int.Parse(szData[nData++]);
            data.motionMax = int.Parse(szData[nData++]);
            data.situationID = int.Parse(szData[nData++]);

            data.condition = new int[3];
            data.conditionValue = new int[3];

            value = 0;
            while (value < 3)
            {
                data.condition[value] = int.Parse(szData[nData++]);
                data.conditionValue[value] = int.Parse(szData[nData++]);
                ++value;
            }

            // Enum 타입 파싱
            data.type = (IngameDirectionType)System.Enum.Parse(typeof(IngameDirectionType), type);
            data.nextDirection = IngameDirectionType.Max;

            type = szData[nData++];

            // Any cell of length 0 or 1 counts as having no next direction, and Max is kept.
            if (1 < type.Length)
            {
                data.nextDirection = (IngameDirectionType)System.Enum.Parse(typeof(IngameDirectionType), type);
            }

            data.probability = int.Parse(szData[nData++]);

            // 데이터 리스팅
            AddData(data);
        }

        reader.Close();
        return true;
    }
    
    // 데이터 등록(Linked List없으면 자동 등록)
    public void AddData(IngameDirectionConditionData data)
    {
        Dictionary<int, List<IngameDirectionConditionData>> dic = null;
        List<IngameDirectionConditionData> lstData = null;

        // Missing outer and inner containers are created on demand, so rows that repeat a type and
        // link pair are appended to the same list.
        if (dicData.TryGetValue(data.type, out dic) == false)
        {
            dic = new Dictionary<int, List<IngameDirectionConditionData>>();
            dicData.Add(data.type, dic);
        }

        if (dic.TryGetValue(data.directionLink, out lstData) == false)
        {
            lstData = new List<IngameDirectionConditionData>();
            dic.Add(data.directionLink, lstData);
        }

        lstData.Add(data);
    }

    // 타입별로 데이터를 가져온다.
    public static Dictionary<int, List<IngameDirectionConditionData>> GetData(IngameDirectionType type)
    {
        // Returns null for a type with no rows, so callers must check. A non-null result is the
        // stored dictionary instance itself.
        if (Singleton<IngameDirectionConditionTBL>.Inst.dicData.ContainsKey(type))
        {
            return Singleton<IngameDirectionConditionTBL>.Inst.dicData[type];
        }

        return null;
    }
}
