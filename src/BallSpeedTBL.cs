/*
 * Loads rows of speed bonuses per ball into a public list and looks up the bonus for a given speed
 * stat. Each row holds a ball UID, a name and 111 floats, one for each whole speed stat from 40 to
 * 150. Initialize must load the table before GetAddBallSpeed is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구질 속성을 추가
/// </summary>
public class BallSpeedData
{
    public int ballUID;
    public string ballName;

    public float[] addBallSpeed; //구속 40 부터 150 까지

    public BallSpeedData()
    {
        // 111 slots is 150 - 40 + 1, and stat s is stored at index s - 40.
        addBallSpeed = new float[111]; //40 ~ 150 구속
    }
}

public class BallSpeedTBL : Singleton<BallSpeedTBL>, ITable
{
    public List<BallSpeedData> lstData;

    public BallSpeedTBL() : base()
    {
        lstData = new List<BallSpeedData>();
    }

    public override string ToString()
    {
        return string.Format("BallSpeedTBL : records={0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Indexer.LUA, Indexer.AI_BALL_SPEED_DATA);
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    public bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
        {
            return false;
        }

        string[] tokens;
        BallSpeedData newBallSpeed;
        int temp, i;
        // Tokens are the UID, the name and then exactly 111 floats, and a shorter row throws an
        // index error.
        while (tr.ReadLine(out tokens))
        {
            temp = 0;
            newBallSpeed = new BallSpeedData();

            newBallSpeed.ballUID = int.Parse(tokens[temp++]);
            newBallSpeed.ballName = tokens[temp++];
            for (i = 0; i < 111; ++i)
            {
                newBallSpeed.addBallSpeed[i] = float.Parse(tokens[temp++], System.Globalization.CultureInfo.InvariantCulture);
            }
            lstData.Add(newBallSpeed);
        }

        tr.Close();

        return true;
    }

    /// <summary>
    /// The stat is clamped to the table range. For example, 160 reads index 110, 30 reads index 0
    /// and 95 reads index 55. An unknown ballUID gives a bonus of 0.
    /// </summary>
    public static float GetAddBallSpeed(int ballUID, int stat_Speed)
    {
        foreach (var ballSpeedData in Singleton<BallSpeedTBL>.Inst.lstData)
        {
            if (ballSpeedData.ballUID == ballUID)
            {
                if (150 < stat_Speed)
                {
                    return ballSpeedData.addBallSpeed[110];
                }

                if (stat_Speed < 40)
                {
                    return ballSpeedData.addBallSpeed[0];
                }

                return ballSpeedData.addBallSpeed[stat_Speed - 40];
            }
        }
        return 0f;
    }
}
