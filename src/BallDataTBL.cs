/*
 * Loads two tables of ball flight data, one for the player and one for the AI, from text assets
 * with one value per line, and keeps them in two lists on the singleton. Initialize must run
 * before GetBallData. LoadData reads the player asset first and then the AI asset, and
 * LoadDataFromStream parses each one into its list. Lookups scan the chosen list by uID, and a
 * miss logs an error and returns null. Destroy empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Globalization;

public class BallDataTBL : Singleton<BallDataTBL>, ITable
{
    private List<BallData> ballList;
    private List<BallData> aiBallList;

    public BallDataTBL() : base()
    {
        ballList = new List<BallData>();
        aiBallList = new List<BallData>();
    }

    public override string ToString()
    {
        return string.Format("BallDataTBL : BallData={0},AIData={1}",ballList.Count, aiBallList.Count);
    }

    public bool Initialize()
    {
        return LoadData();
    }

    public void Destroy()
    {
        ballList.Clear();
        aiBallList.Clear();
    }
    
    /// <summary>
    /// Loop index 0 loads BALL_DATA and index 1 loads AI_BALL_DATA, and the same index tells
    /// LoadDataFromStream which list to fill. A malformed file throws from a Parse call rather than
    /// making ret false.
    /// </summary>
    private bool LoadData()
    {
        bool ret = true;
        for(int i=0; i<2; ++i)
        {
            TextAsset textAsset = null;
            if(0 == i)
            {
                textAsset = AssetLoader.LoadAsset<TextAsset>(Indexer.LUA, Indexer.BALL_DATA);
            }
            else if(1 == i)
            {
                textAsset = AssetLoader.LoadAsset<TextAsset>(Indexer.LUA, Indexer.AI_BALL_DATA);
            }

            // The asset bytes are wrapped in a stream so that the reader can take the values line
            // by line in file order.
            MemoryStream memoryStream = new MemoryStream(textAsset.bytes);
            StreamReader streamReader = new StreamReader(memoryStream);
            ret &= LoadDataFromStream(streamReader,i==1);
            streamReader.Close();
            memoryStream.Close();
        }

        return ret;
    }

    /// <summary>
    /// Expected layout is a leading integer, then the record count, and then for each record its
    /// uID, name, point count, count x/y/z triples for SPMax, count triples for SPMin and six
    /// floats. For example, a count of 2 takes 3 + 6 + 6 + 6 = 21 lines.
    /// </summary>
    private bool LoadDataFromStream(StreamReader reader, bool isAI)
    {
        string line = reader.ReadLine();
        // This line must hold an integer, but its value is not kept.
        int.Parse(line);
        line = reader.ReadLine();
        int dataCount = int.Parse(line);
        BallData data = null;
        for (int n = 0; n < dataCount; ++n)
        {
            data = new BallData();
            line = reader.ReadLine();
            data.uID = int.Parse(line);
            data.dataName = reader.ReadLine();
            line = reader.ReadLine();
            data.count = int.Parse(line);

            data.SPMax = new Vector3[data.count];
            for (int i = 0; i < data.count; ++i)
            {
                Vector3 vData = new Vector3();
                line = reader.ReadLine();
                // InvariantCulture makes '.' the decimal separator whatever the device locale is.
                vData.x = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                vData.y = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                vData.z = float.Parse(line, CultureInfo.InvariantCulture);
                data.SPMax[i] = vData;
            }

            data.SPMin = new Vector3[data.count];
            for (int i = 0; i < data.count; ++i)
            {
                Vector3 vData = new Vector3();
                line = reader.ReadLine();
                vData.x = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                vData.y = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                vData.z = float.Parse(line, CultureInfo.InvariantCulture);
                data.SPMin[i] = vData;
            }

            line = reader.ReadLine();
            data.inTime = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            data.outTime = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            data.minSpeed = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            data.maxSpeed = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            data.throwViewThrowRatio = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            data.hitViewThrowRatio = float.Parse(line, CultureInfo.InvariantCulture);

            // Records are appended, so a repeated uID stays in the list and lookups return the
            // first one.
            if(!isAI)
                ballList.Add(data);
            else
                aiBallList.Add(data);
        }

        return true;
    }

    /// <summary>
    /// The list comes from the singleton instance, not from this object, with a linear scan that
    /// stops at the first match.
    /// </summary>
    private bool TryGetData(int uID, bool isAI, out BallData data)
    {
        List<BallData> vList = null;
        if (!isAI)
            vList = Singleton<BallDataTBL>.Inst.ballList;
        else
            vList = Singleton<BallDataTBL>.Inst.aiBallList;

        for (int i = 0; i < vList.Count; ++i)
        {
            if (vList[i].uID == uID)
            {
                data = vList[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static BallData GetBallData(int uID, bool isAI)
    {
        BallData data = null;
        if (!Singleton<BallDataTBL>.Inst.TryGetData(uID, isAI, out data))
        {
            // The message includes both list sizes from ToString, and null is returned, so callers
            // must handle a missing record.
            Debug.LogErrorFormat("<Error> Fail to find BallData! ({0}) {1}:{2}", Singleton<BallDataTBL>.Inst.ToString(), isAI ? "AI" : "Player", uID);
        }

        return data;
    }
}
