/*
 * Loads LoadingImgTBL.txt through TableReader into a list of image rows and serves file names
 * through static methods on the singleton instance. LoadData keeps only rows whose file name is
 * non-empty. Initialize must fill the list before GetImage or GetRandomImage read it, and Destroy
 * empties it again.
 */
using UnityEngine;
using System;
using Manage;
using System.Collections.Generic;

public class CommonLoadingImgTBL : Singleton<CommonLoadingImgTBL>, ITable
{
	class ImageData
	{
		public int imageNo;
		public string imageFile;

		/// <summary>
		/// LoadData drops any row that fails this check, so every stored row has a usable file
		/// name.
		/// </summary>
		public bool isValid	{ get { return (string.IsNullOrEmpty(imageFile) == false); } }
	}

	List<ImageData> lstData;

	public CommonLoadingImgTBL()
	{
		lstData	= new List<ImageData>();
	}

	public override string ToString()
	{
		return string.Format("[CommonLoadingImgTBL] Data count : {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Constants.DataTableDirectory, "LoadingImgTBL.txt");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		var reader	= new TableReader();
		if(reader.Open(path, file, false) == false)
			return false;

		string[] split	= null;
		while (true)
		{
			if(reader.ReadLine(out split) == false)
				break;

			var data	= new ImageData();
			var index	= 0;

			// The first column must be an integer or int.Parse throws; a row with a number but an
			// empty name is parsed and then skipped below.
			data.imageNo = int.Parse(split[index++]);
			data.imageFile = split[index++];

			if(data.isValid == false)
				continue;

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	bool TryGetData(int imageNo, out ImageData data)
	{
		// Linear scan that stops at the first match, so if two rows share a number, only the
		// earlier one in the file is ever returned.
		for (int i = 0; i < lstData.Count; i++)
		{
			if (lstData[i].imageNo == imageNo)
			{
				data = lstData[i];
				return true;
			}
		}

		data	= null;
		return false;
	}

	bool TryGetRandom(out ImageData data)
	{
		// The integer overload excludes the upper bound, giving 0 to Count-1; with an empty list
		// Range(0, 0) returns 0, which fails the check below.
		var index	= UnityEngine.Random.Range(0, lstData.Count);
		if (index < lstData.Count)
		{
			data = lstData[index];
			return true;
		}

		data	= null;
		return false;
	}

	public static string GetImage(int imageNo)
	{
		ImageData data	= null;
		if(Inst.TryGetData(imageNo, out data) == false)
		{
			Debug.LogErrorFormat("{0} - Invalid ImageNo : {1}", Inst.ToString(), imageNo);
			return (string.Empty);
		}

		return data.imageFile;
	}

	public static string GetRandomImage()
	{
		ImageData data = null;
		if(Inst.TryGetRandom(out data) == false)
		{
			// The count is logged as the literal text 0 because this branch is reached only when
			// the list is empty.
			Debug.LogErrorFormat("{0} - Get Data Fail from List Count {1}", Inst.ToString(), "0");
			return (string.Empty);
		}

		return data.imageFile;
	}
}
