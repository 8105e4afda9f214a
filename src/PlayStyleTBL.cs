using System.Collections.Generic;

using UnityEngine;
using System.Globalization;


/// <summary>	PlayStyle 테이블 데이터	</summary>
public class PlayStyleTBL : Singleton<PlayStyleTBL>, ITable
{

	Dictionary<int, PlayStyleData>	dicData;


	/// <summary>	생성자	</summary>
	public PlayStyleTBL()
	{
		dicData	= new Dictionary<int, PlayStyleData>();
	}

	/// <summary>	테이블 정보 문자열로 변환	</summary>
	public override string ToString()
	{
		return $"dicData Count : {dicData.Count}";
	}



	#region 주요 객체 생성하기 전 최초 1회, 또는 주요 객체 해제한 이후에 이 인터페이스를 해제할 경우
	/// <summary>	인터페이스 : 테이블 초기화	</summary>
	public bool Initialize()
	{
		return LoadData("Tables", "PlayStyle");
	}

	/// <summary>	인터페이스 : 테이블 해제	</summary>
	public void Destroy()
	{
		dicData.Clear();
	}
	#endregion



	/// <summary>	데이터 읽어서 테이블 생성	</summary>
	private bool LoadData(string path, string file)
	{
		TableReader		tsv	= new TableReader();

		// 파일 열기에 실패할 경우 false 리턴
		if (!tsv.Open(path, file, false)) return false;

        while (tsv.ReadLine(out var s))
		{
			var		data	= new PlayStyleData();
			int		i		= 0;

			// Columns are read strictly in file order; a malformed or missing field throws rather
			// than returning false.
			data.UID			= int.Parse(s[i++]);
		    data.itemUID		= int.Parse(s[i++]);
		    data.itemVal		= int.Parse(s[i++]);
		    data.styleID		= byte.Parse(s[i++]);
		    data.styleIdx		= int.Parse(s[i++]);
		    data.dicProb        = new Dictionary<int, double>();

		    // Four probability columns follow the fixed fields; each non-zero one is stored under
		    // key 1 to 4, so a zero leaves a gap.
		    for (int j = 0; j < 4; ++j)
		    {
		        var prob = double.Parse(s[i++], CultureInfo.InvariantCulture);
		        if (prob != 0.0f)
		        {
		            data.dicProb.Add(j + 1, prob);
		        }
		    }

		    // Add throws on a repeated UID, which stops loading partway through.
		    dicData.Add(data.UID, data);
		}

        tsv.Close();
		return true;
	}

	public static PlayStyleData GetData(int UID)
	{
		PlayStyleData data = null;
		// An unknown UID is logged and returns null, so callers must check for null.
		if (!Singleton<PlayStyleTBL>.Inst.dicData.TryGetValue(UID, out data))
		{
			Debug.LogErrorFormat("{0} : data could not be found. UID {1}", Singleton<PlayStyleTBL>.Inst.ToString(), UID);
		}
		return data;
	}
}
