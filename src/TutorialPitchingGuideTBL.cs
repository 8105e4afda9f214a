/*
 * Loads pitching-guide pages into a list in file order; each page has a page number, a tutorial
 * type and a string ID. GetData finds a page by its number, and GetMaxCount reports how many rows
 * were loaded.
 */
using System.Collections.Generic;

public class TutorialPitchingGuideData
{
    public int page;
    public TutorialType tutorialType;
    public int stringID;
}

public class TutorialPitchingGuideTBL : Singleton<TutorialPitchingGuideTBL>, ITable
{
    #region Member

    /// <summary>
    /// Created in the constructor, so it is non-null for the life of the object; Destroy only
    /// empties it.
    /// </summary>
    List<TutorialPitchingGuideData> lstData;

    #endregion

    public TutorialPitchingGuideTBL()
    {
        lstData = new List<TutorialPitchingGuideData>();
    }

    #region Operation

    public override string ToString()
    {
        //DEBUG_NEVER_USE_ME(デバッグ用)
        return string.Format("{0} count={1}", typeof(TutorialPitchingGuideTBL), lstData.Count);
    }

    public bool Initialize()       //讀取資料
    {
        return LoadData(DefineTable.path, DefineTable.fileTutorialPitchingGuide);
    }

    public void Destroy()       //銷毀資料
    {
        lstData.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)     //讀取資料
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file))
        {
            string[] strArray;
            while (tr.ReadLine(out strArray))
            {
                TutorialPitchingGuideData data = new TutorialPitchingGuideData();
                int index = 0;
                // Three integer columns: page, tutorial type, string ID. The type integer is cast
                // to TutorialType without a range check.
                data.page = int.Parse(strArray[index++]);
                int tutorialType = int.Parse(strArray[index++]);
                data.tutorialType = (TutorialType)tutorialType;
                data.stringID = int.Parse(strArray[index++]);

                lstData.Add(data);
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    #endregion

    public static TutorialPitchingGuideData GetData(int page)
    {
        if (Inst.lstData != null)
        {
            TutorialPitchingGuideData data = null;
            // The loop has no break, so when several rows share a page number the last one in file
            // order wins. No match gives null.
            foreach (var temp in Inst.lstData)
            {
                if (temp.page == page)
                {
                    data = temp;
                }
            }

            return data;
        }

        return null;
    }

    public static int GetMaxCount()
    {
        if (Inst.lstData != null)
        {
            // This is the row count, not the highest page number: with pages 1, 2, 2 it returns 3.
            return Inst.lstData.Count;
        }

        return 0;
    }
}
