/*
 * Reads rows of image entries from a resource table into a list held by the singleton, and hands
 * callers a copy of that list. Initialize clears the list before loading, so calling it again
 * replaces rows instead of duplicating them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 공용 이미지
/// </summary>
public class CommonAppImageData
{
	public int index;
	public int stringID;
	public string imageName = string.Empty;
	public float second = 4.0f;
};


public class CommonAppImageTBL : Singleton<CommonAppImageTBL>
{
	List<CommonAppImageData> lst;
	
	public CommonAppImageTBL()
	{
		lst = new List<CommonAppImageData>();
	}

	public override string ToString()
	{
		return string.Format(Module1.kf<string>(2250395278u), (object)lst.Count);
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public bool Initialize()
	{
		Destroy();
		return LoadData(@"Common/Resources/Tbls/CommonApp/CommonAppImage", true);
	}

	/// <summary>
	/// 삭제
	/// </summary>
	public void Destroy()
	{
		lst.Clear();
	}

	/// <summary>
	/// 파일에서 데이터를 읽어서 추가
	/// </summary>
	bool LoadData(string path, bool res = true)
	{
		var reader = new TableReader();
		if (reader.Open(path, res))
		{
			string[] str;
			while (reader.ReadLine(out str))
			{
				var col = 0;
				var tbl = new CommonAppImageData();

				// File columns are index, image name, seconds, string ID, in that order. A
				// malformed number makes Parse throw.
				tbl.index = int.Parse(str[col++]);
				tbl.imageName = str[col++];
				// InvariantCulture makes "4.5" parse the same on any device locale.
				tbl.second = float.Parse(str[col++], System.Globalization.CultureInfo.InvariantCulture);
				tbl.stringID = int.Parse(str[col++]);

				// 데이터 추가
				lst.Add(tbl);
			}

			// 파일 닫기
			reader.Close();
			return true;
		}

		return false;
	}

	#region 외부용
	bool TryGetDataList(out List<CommonAppImageData> lstData)
	{
		// Only the list is new. Callers can change its membership without touching the table, but
		// the entries themselves are shared.
		lstData = new List<CommonAppImageData>();
		foreach (var tbl in lst)
		{
			lstData.Add(tbl);
		}

		return (0 < lstData.Count);
	}
	#endregion


	/// <summary>
	/// 외부 정보 반환
	/// </summary>
	static public List<CommonAppImageData> GetDataList()
	{
		List<CommonAppImageData> lstData;
		if(Singleton<CommonAppImageTBL>.Inst.TryGetDataList(out lstData) == false)
		{
			Debug.LogErrorFormat(Module1.kf<string>(1342128595u), new object[] { Singleton<CommonAppImageTBL>.Inst.ToString() } );
		}

		// If nothing was loaded, the caller gets an empty list, not null.
		return lstData;
	}
}
