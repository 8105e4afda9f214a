/*
 * Loads tutorial steps and groups the active ones by tutorial type, each group keeping file order.
 * A step holds a text ID, a display type with a position, two image slots with positions, one
 * image size, an action, an anchor and a sprite name. GetData returns the steps of one type, or
 * null when that type has none.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialStepData
{
    public TutorialInfoTBL.TYPE kind;
    public int Number;     
    public int Active;   
    public int nString;        
    public int type;
    /// <summary>
    /// imageType, imagePosX and imagePosY are parallel two-slot arrays: index 0 of each describes
    /// one image and index 1 of each describes the other.
    /// </summary>
    public int[] imageType = new int[2];
    public int typePosX;
    public int typePosY;
    public int[] imagePosX = new int[2];
    public int[] imagePosY = new int[2];
    public int imagewidth;
    public int imageHeight;
    public int action;
    public int anchor;
    public string spriteName;
}

public class TutorialStepTBL : Singleton<TutorialStepTBL>, ITable
{
    #region Member

    Dictionary<TutorialInfoTBL.TYPE, List<TutorialStepData>> dicData = new Dictionary<TutorialInfoTBL.TYPE, List<TutorialStepData>>();

    #endregion

    #region Operation

    public override string ToString()
    {
        //DEBUG_NEVER_USE_ME(デバッグ用)
        return string.Format("{0} count={1}", typeof(TutorialStepTBL), dicData.Count);
    }

    public bool Initialize()       //讀取資料
    {
        return LoadData(DefineTable.path, DefineTable.fileTutorialStep);
    }

    public void Destroy()       //銷毀資料
    {
        dicData.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)     //讀取資料
    {
        TableReader tr = new TableReader();

        if (tr.Open(path, file))
        {
            string[] strArray;
            TutorialStepData data = null;
            int i = 0;
            List<TutorialStepData> tutorialInfos = null;

            while (tr.ReadLine(out strArray))
            {
                data = new TutorialStepData();
                i = 0;
                // There are eighteen columns. The type and position of image slot 0 come before
                // the shared width and height, and those of slot 1 come after them.
                data.kind = (TutorialInfoTBL.TYPE)int.Parse(strArray[i++]);
                data.Number = int.Parse(strArray[i++]);
                data.Active = int.Parse(strArray[i++]);
                data.nString = int.Parse(strArray[i++]);
                data.type = int.Parse(strArray[i++]);
                data.typePosX = int.Parse(strArray[i++]);
                data.typePosY = int.Parse(strArray[i++]);
                data.imageType[0] = int.Parse(strArray[i++]);
                data.imagePosX[0] = int.Parse(strArray[i++]);
                data.imagePosY[0] = int.Parse(strArray[i++]);
                data.imagewidth = int.Parse(strArray[i++]);
                data.imageHeight = int.Parse(strArray[i++]);
                data.imageType[1] = int.Parse(strArray[i++]);
                data.imagePosX[1] = int.Parse(strArray[i++]);
                data.imagePosY[1] = int.Parse(strArray[i++]);
                data.action = int.Parse(strArray[i++]);
                data.anchor = int.Parse(strArray[i++]);
				// The last column is kept as the raw string, with no parsing.
				data.spriteName = strArray[i];
				i ++;
                // Inactive rows are still fully parsed, so a malformed inactive row still throws.
                // Only rows with Active equal to 1 are stored, and a type whose rows are all
                // inactive gets no entry.
                if(data.Active == 1)
                {

                    // This lookup reads Inst.dicData, so grouping assumes the loading object is
                    // Inst.
                    tutorialInfos = GetData(data.kind);
				    if (tutorialInfos == null)
				    {
					    tutorialInfos = new List<TutorialStepData>();
					    dicData.Add(data.kind, tutorialInfos);
				    }

				    tutorialInfos.Add(data);
                }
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

    public static List<TutorialStepData> GetData(TutorialInfoTBL.TYPE kind)
    {
        List<TutorialStepData> val = null;
        // No handling is needed on failure: TryGetValue leaves val null, and the caller gets that
        // null.
        if (Inst.dicData.TryGetValue(kind, out val))
        {
        }

        return val;
    }
}
