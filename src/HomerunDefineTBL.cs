/*
 * Loads a single row of integers from HomerunDefine.table into a fixed 28-slot array, indexed by
 * column position, and serves them through a static lookup keyed by eHomerunDefine. Initialize
 * must run before GetData, since GetData reads the singleton's array directly.
 */
using UnityEngine;

//HomerunDefineTBL
//이 파일은 CSTableLoader.exe 도구로 자동 생성됩니다.
public class HomerunDefineTBL : Singleton<HomerunDefineTBL>, ITable
{
    int[] data;

    public HomerunDefineTBL()
    {
        // Fixed capacity: a column past index 27 fails AddData and aborts the load, and any slot
        // left unread stays 0.
        data = new int[28];
    }

    public override string ToString()
    {
        return string.Format("HomerunDefineTBL 데이터 수 : {0}", data.Length);
    }

    public bool Initialize()
    {
        return LoadData(@"Table/", @"HomerunDefine.table");
    }

    public void Destroy()
    {
    }


    private bool LoadData(string path, string file)
    {
        TableReader rd = new TableReader();

        if (!rd.Open(path, file))
            return false;

				string[] values;
				// Only the first line of the file is read; any later lines are ignored.
				if( rd.ReadLine(out values) )
				{
	            for (int rc = 0; rc < values.Length; ++rc)
	            {
	                if( AddData(rc, int.Parse(values[rc])) == false )
	                {
	                    Debug.LogErrorFormat("[{0}] Table Loading Error! Data = {1}", Singleton<HomerunDefineTBL>.Inst.ToString(), (eHomerunDefine)rc);
	                    return false;
	                }
	            }
				}

        rd.Close();


        return true;
    }

    private bool AddData(int index, int value)
    {
        if (0 > index)
            return false;

        if( index >= data.Length )
            return false;

        data[index] = value;

        return true;
    }

    public static float GetData(eHomerunDefine type)
    {
        if(Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[{0}] Table index out of range! eHomerunDefine = {1}", Singleton<HomerunDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        
        // The stored int is widened to float on return; an out-of-range type logs an error and
        // yields 0.
        return Inst.data[(int)type];
    }

}
