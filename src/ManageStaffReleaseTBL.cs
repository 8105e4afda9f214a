/*
 * Loads rows of three integers (grade minimum, grade maximum, release return) from a table file
 * into a list, then finds the row whose grade range holds a given grade. Initialize must run
 * before GetData, or every lookup fails. GetData goes through the singleton instance, and Destroy
 * empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManageStaffReleaseTBL : Singleton<ManageStaffReleaseTBL>, ITable
{
    List<ManageStaffReleaseData> lstData;

    public ManageStaffReleaseTBL()
    {
        lstData = new List<ManageStaffReleaseData>();
    }

    public string ToString()
    {
        return string.Format("[{0}] 登録数:{1}", GetType().Name, lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("RELATIVE_FOLDER_PATH", "FILE_NAME");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file, false))
        {
            string[] strTokens = default(string[]);

            while (reader.ReadLine(out strTokens))
            {
                ManageStaffReleaseData data = new ManageStaffReleaseData();

                int i = 0;

                // Columns are read in fixed order; a non-numeric token makes int.Parse throw, and
                // a row with fewer than three tokens throws on indexing.
                data.gradeMin = int.Parse(strTokens[i++]);
                data.gradeMax = int.Parse(strTokens[i++]);
                data.releaseReturn = int.Parse(strTokens[i++]);

                this.lstData.Add(data);
            }

            reader.Close();
            return true;
        }

        // If the file can't be opened, no rows are loaded.
        return false;
    }

    private bool TryGetData(int rank, out ManageStaffReleaseData data)
    {
        ManageStaffReleaseData work;

        // Both range ends are inclusive and the first matching row wins: with rows 1–3 and 3–5,
        // grade 3 gets the 1–3 row.
        for (int i = 0; i < lstData.Count; i++)
        {
            work = lstData[i];

            if (work.gradeMin > rank) continue;
            if (rank > work.gradeMax) continue;

            data = work;
            return true;
        }

        data = null;
        return false;
    }

    public static ManageStaffReleaseData GetData(int grade)
    {
        ManageStaffReleaseData result = null;

        if (false == Inst.TryGetData(grade, out result))
        {
            Debug.LogErrorFormat("不正な値が指定されました. {0}:{1}", Inst.ToString(), grade);
        }
        // On no match the error is logged and null is returned.
        return result;
    }
}
