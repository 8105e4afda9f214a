/*
 * Loads a fixed four-slot table of float settings from the first line of a table file and serves
 * them through a static lookup on the singleton. Initialize fills the array through LoadData and
 * AddData, and GetData then reads a slot using a ClubBattleDefine value as the index.
 */
using System;
using UnityEngine;
using System.Globalization;

/// <summary>
/// CSV Table Data Array
/// </summary>
public class ClubBattleDefineTBL : Singleton<ClubBattleDefineTBL>, ITable
{
    float[] data;

    public ClubBattleDefineTBL ()
    {
        data = new float[4];
    }

    public string ToString()
    {
        return string.Format(AppText.GetCommonText(2), data.Length);
    }

	public bool Initialize ()
    {
        return LoadData(AppStrings.TableFilePath.TABLE_PATH, "ClubBattleDefineTBL");
    }

    public void Destroy ()
    { }
    
    bool LoadData (string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
        {
            return false;
        }

        string[] strArray;
        int index;
        // Only the first line is read, and column N goes to slot N. A line with fewer than four
        // columns leaves the remaining slots at the constructor's 0, while extra columns are
        // logged as errors and skipped.
        if (reader.ReadLine(out strArray))
        {
            for (index = 0; index < strArray.Length; ++index)
            {
                if (this.AddData(index, float.Parse(strArray[index], CultureInfo.InvariantCulture)) == false ) {
                    Debug.LogErrorFormat(AppText.GetCommonText(48), this.ToString(), (ClubBattleDefine)index);
                }
            }
        }
        reader.Close();

        return true;
    }

    bool AddData (int index, float value)
    {
        if (0 <= index && index < data.Length)
        {
            data[index] = value;
            return true;
        }
        return false;
    }

    public static float GetData (ClubBattleDefine type)
    {
        // A type value at or past the array length logs an error and returns 0 instead of
        // throwing.
        if (Singleton<ClubBattleDefineTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat(AppText.GetCommonText(16), Singleton<ClubBattleDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        return Singleton<ClubBattleDefineTBL>.Inst.data[(int)type];
    }
}
