/*
 * Loads rows pairing an integer item UID with a popup image name from the TBL_PopupImage table and
 * answers lookups by UID through the shared singleton instance. Lookups find nothing until
 * Initialize has filled the list, or after Destroy has cleared it.
 */
using System.Collections.Generic;

public class PopupImageData
{
	public int	itemUID;
	public string	popupImage = string.Empty;
}

public class PopupImageTBL : Singleton<PopupImageTBL> , ITable
{
	private List<PopupImageData> lstData;

	public PopupImageTBL() 
	{
		lstData = new List<PopupImageData>();
	}

	public string ToString() 
	{
		return string.Format("TBL_MsgBox Count : {0}", lstData.Count);
	}

	public bool Initialize() 
	{
		string		path = "Tables/";
		string		file = "TBL_PopupImage";
		return LoadData(path, file);
	}

	public void Destroy() 
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file) 
	{
		TableReader reader = new TableReader();
		// If the table cannot be opened, this returns false and adds no rows.
		if (reader.Open(path, file, false) == false) return false;

		string[] token;
		while (reader.ReadLine(out token))
		{
			PopupImageData data = new PopupImageData();

			int t = 0;

			// Column order matters: token 0 is the UID and token 1 the image name.
			data.itemUID = int.Parse(token[t++]);
			data.popupImage = token[t++];

			lstData.Add(data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Linear scan: when UIDs repeat, the first loaded row wins.
	/// </summary>
	private bool TryGetData(int itemUID, out PopupImageData data)
	{
		for (int i = 0; i < lstData.Count; i++)
		{
			if (lstData[i].itemUID == itemUID)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	public static bool GetData(int itemUID, out PopupImageData data)
	{
		if (PopupImageTBL.Inst.TryGetData(itemUID, out data) == false)
		{
			return false;
		}

		return true;
	}

	public static string GetImageNameByItemUID(int itemUID)
	{
        PopupImageData imageData = null;

        if (PopupImageTBL.Inst.TryGetData(itemUID, out imageData) == false)
        {
            // A missing UID gives an empty string, never null.
            return string.Empty;
        }

        return imageData.popupImage;
    }
}
