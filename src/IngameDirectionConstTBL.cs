/*
 * Holds two integer constants read from the first line of a data file, indexed by
 * eIngameDirectionConst, and serves them through a static lookup on the singleton.
 */
using UnityEngine;

public class IngameDirectionConstTBL : Singleton<IngameDirectionConstTBL>, ITable
{
	int[] data;

	public IngameDirectionConstTBL()
	{
		data = new int[2];
	}

	public string ToString()
	{
		string log = string.Format(" IngameDirectionConstTBL : main count : {0}\n", data.Length);

		return log;
	}

	public bool Initialize()
	{
		if (!LoadData("1.Data/", "IngameDirectionConstTBL"))
			return false;

		return true;
	}

	public void Destroy()
	{

	}

	private bool LoadData(string path, string file)
	{
		TableReader csv = new TableReader();
		if (csv.Open(path, file, false) == false)
			return false;

		string[] elems;
		int nIndex = 0;
		if (csv.ReadLine(out elems))
		{
			// A column's position becomes the constant's index. A column past the second makes
			// AddData fail, which logs and stops reading, yet LoadData still reports success.
			while (nIndex < elems.Length)
			{
				if (false == AddData(nIndex, int.Parse(elems[nIndex])))
				{
					Debug.LogErrorFormat("[IngameDirectionConstTBL] Table data invalid. [{0}/{1}]", Singleton<IngameDirectionConstTBL>.Inst.ToString(), (eIngameDirectionConst)nIndex);
					break;
				}
				nIndex++;
			}
		}

		csv.Close();
		return true;
	}

	private bool AddData(int index, int value)
	{
		if (0 <= index && index < data.Length)
		{
			data[index] = value;
			return true;
		}
		return false;
	}

	public static int GetData(eIngameDirectionConst type)
	{
		// A type at or past the array length is logged and yields 0 instead of throwing.
		if( Singleton<IngameDirectionConstTBL>.Inst.data.Length <= (int)type )
		{
			Debug.LogErrorFormat("<color=red>[IngameDirectionConstTBL]</color> invalid type parameter : [{0}/{1}]", Singleton<IngameDirectionConstTBL>.Inst.ToString(), type);
			return 0;
		}
		return Singleton<IngameDirectionConstTBL>.Inst.data[(int)type];
	}
}
