/*
 * Loads stadium appearance tables from text through TableReader into singleton caches and answers
 * lookups from those caches. Each table's Initialize opens a named file under "Table", parses its
 * records into typed objects, and stores them in a list or in a dictionary keyed by a packed
 * integer. Destroy clears the cache, and GetData searches it, returning null and usually logging
 * an error when nothing matches. Initialize must run before GetData because each cache starts
 * empty. The remaining classes are plain field holders.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Globalization;

 

/// <summary>
/// Keeps every row of the material table in file order, and GetData depends on that order because
/// it returns the first match.
/// </summary>
public class StadiumMaterialTBL : Singleton<StadiumMaterialTBL>, ITable {
	private List<StadiumMaterialData> listData;

	public StadiumMaterialTBL() {
		listData = new List<StadiumMaterialData>();
	}

	public override string ToString() {
		return string.Format("Excel.StadiumMaterialTBL Size[{0}]", listData.Count);
	}

	public bool Initialize() {
		return LoadData(@"Table", @"Stadium_Material");
	}

	public void Destroy() {
		listData.Clear();
	}

	/// <summary>
	/// Each line must have at least nine columns: name, material path, shader, texture count, type
	/// as an integer, then four texture paths. All four path columns are read whatever textureCount
	/// says, so texturePath always has length 4. A non-numeric count or type makes int.Parse throw,
	/// and rows already added stay in the list.
	/// </summary>
	private bool LoadData(string path, string file) {
		TableReader tr = new TableReader();
		if (!tr.Open(path, file)) return false;
		string[] data;

		while (tr.ReadLine(out data)) {
			int i = 0;
			StadiumMaterialData info = new StadiumMaterialData();

			info.name = data[i++];
			info.materialPath = data[i++];
			info.shader = data[i++];
			info.textureCount = int.Parse(data[i++]);
			info.type = (StadiumMaterialType)int.Parse(data[i++]);
			info.texturePath = new string[4];

			for (int j = 0; j < 4; j++) {
				info.texturePath[j] = data[i++];
			}

			listData.Add(info);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// Matches the name by substring, not equality, so a row named "Seat" fits matName
	/// "Seat_Blue_Mat". The shader must be exactly equal and the type must match too. The scan
	/// stops at the first fitting row, so a shorter name placed earlier in the table shadows a
	/// longer one listed after it.
	/// </summary>
	public static StadiumMaterialData GetData(string matName, string shaderName, StadiumMaterialType type) {
		StadiumMaterialData data = null;
		foreach (StadiumMaterialData row in Inst.listData) {
			if (matName.Contains(row.name) &&
				row.shader.Equals(shaderName) &&
				type == row.type) {
				data = row;
				return data;
			}
		}

		Debug.LogErrorFormat("KeyError. TableNmae={0}, MatName[{1}], ShaderName[{2}]", Inst.ToString(), matName, shaderName);
		return null;
	}
}


/// <summary>
/// One color record for a stadium and graphic level; StadiumOptionColorTBL.ReadData fills colorData
/// with colorCount blend entries.
/// </summary>
public class StadiumColor {
	public int stadiumID;
	public int graphic;
	public int colorCount;
	public List<BlendColor> colorData;

	/// <summary>
	/// Records with a stadiumID of zero or below count as invalid, and LoadData skips them.
	/// </summary>
	public bool isValid { get { return 0 < stadiumID; } }
	public int uniqueKey { get { return MakeKey(stadiumID,graphic); } }

	/// <summary>
	/// Packs the id into the upper bits and the level into the low 8 bits: stadium 3 at level 2
	/// gives 3&lt;&lt;8 = 768, OR 2 = 770. Keys stay distinct only while the level lies in 0..255.
	/// </summary>
	public static int MakeKey(int sID, int gLevel) { return sID<<8|gLevel; }

}

public class StadiumOptionColorTBL : Singleton<StadiumOptionColorTBL>, ITable {
    private Dictionary<int, StadiumColor> dicData;

    public StadiumOptionColorTBL() {
        dicData = new Dictionary<int, StadiumColor>();
    }

    public override string ToString() {
		return string.Format("Excel.StadiumOptionColorTBL Size[{0}]", dicData.Count);
	}
	
	public bool Initialize() {
		return LoadData(@"Table", @"Stadium_Option_Color");
	}
	
	public void Destroy() {
        dicData.Clear();
	}
	
	/// <summary>
	/// Loops until ReadData signals the end by returning true with a null record, and that is the
	/// only path that returns true. If a record stops part-way, ReadData returns false, the loop
	/// ends, and the method reports failure. A second valid record with the same stadium and level
	/// makes Dictionary.Add throw.
	/// </summary>
	private bool LoadData(string path, string file) {
		TableReader tr = new TableReader();
        if (!tr.Open(path, file)) return false;

        StadiumColor data = null;
        while (ReadData(tr, out data)) {
            if (data == null) {
                tr.Close();
                return true;
            }
            if (!data.isValid) continue;
            dicData.Add(data.uniqueKey, data);
        }

        tr.Close();
        return false;
    }

    /// <summary>
    /// A record spans several lines: stadium id, graphic level and entry count, each alone on a
    /// line, then one line per entry. Each entry line holds a game object name, a material name,
    /// and twelve bytes as day, sunset and night RGBA. The return value means "no read failure":
    /// false means a line was missing inside a record.
    /// </summary>
    private bool ReadData(TableReader tr, out StadiumColor data) {
        string[] temp = null;
        int i = 0;

        data = null;
        string value = null;
        if (!tr.ReadLine(out value)) return true; // no record left: data stays null, the end LoadData looks for
        data = new StadiumColor();
        data.stadiumID = int.Parse(value);
        if (!tr.ReadLine(out value)) return false;
        data.graphic = int.Parse(value);
        if (!tr.ReadLine(out value)) return false;
        data.colorCount = int.Parse(value);
        data.colorData = new List<BlendColor>(data.colorCount);

        temp = null;
        for (int count = 0; count < data.colorCount; count++) {
            if (!tr.ReadLine(out temp)) return false;
            i = 0;
            BlendColor row = new BlendColor();
            row.szGo = temp[i++];
            row.szMtrl = temp[i++];
            // Argument order follows the columns: red, green, blue, alpha. byte.Parse throws on
            // values outside 0..255.
            row.day = new Color32(byte.Parse(temp[i++]), byte.Parse(temp[i++]), byte.Parse(temp[i++]), byte.Parse(temp[i++]));
            row.sunset = new Color32(byte.Parse(temp[i++]), byte.Parse(temp[i++]), byte.Parse(temp[i++]), byte.Parse(temp[i++]));
            row.night = new Color32(byte.Parse(temp[i++]), byte.Parse(temp[i++]), byte.Parse(temp[i++]), byte.Parse(temp[i++]));
            data.colorData.Add(row);
        }
        return true;
    }



    /// <summary>
    /// An empty table returns null without logging; only a miss in a filled table is logged.
    /// </summary>
    public static StadiumColor GetData(int stadiumID, int graphicLevel) {
        StadiumColor data = null;
        if(Inst.dicData != null) {
            if (Inst.dicData.Count > 0) {
                if (!Inst.dicData.TryGetValue(StadiumColor.MakeKey(stadiumID, graphicLevel), out data)) {
                    Debug.LogErrorFormat("KeyError. TableName={0} StaduimID={1} GraphicLevel={2}", Inst.ToString(), stadiumID, graphicLevel);
                }
            }
        }
        return data;
    }

    /// <summary>
    /// Returns the table's own dictionary, so changes made by the caller alter what GetData sees.
    /// </summary>
    public static Dictionary<int, StadiumColor> GetDicData() {
        return Inst.dicData;
    }
}



/// <summary>
/// Color, ptTiling, ptOffset and szTexture are parallel arrays, each of length nTextureCnt and read
/// by the same index; fValue holds valueCount numbers.
/// </summary>
public class StadiumMaterial
{
	public string szMaterial = null;
	public string szShader = null;
	public int valueCount;
	public float[] fValue;
	public int nTextureCnt = 0;
	public Color[] Color;
	public Vector2[] ptTiling;
	public Vector2[] ptOffset;
	public string[] szTexture;
}

public class StadiumObject
{
	public string szObject;
	public int nMaterialCnt = 0;
	public StadiumMaterial[] materials;
}

public class StadiumOption
{
	public int nTeamNO;
	public GameSetting.GrapicQuality eLevel;
	public int nObjectCnt;
	public StadiumObject[] objects = null;

	public int uniqueKey { get { return MakeKey(nTeamNO,eLevel); } }

	/// <summary>
	/// Linear search for the first object whose name equals szObject exactly; objects must already
	/// be set, as LoadData does. On no match, data stays null and false is returned.
	/// </summary>
	public bool FindMaterial(string szObject, out StadiumMaterial[] data)
	{
		data = null;
		for (int i = 0; i < objects.Length; ++i)
		{
			if (string.Equals(objects[i].szObject, szObject))
			{
				data = objects[i].materials;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same packing as StadiumColor.MakeKey: team 5 at quality 1 gives 5&lt;&lt;8 | 1 = 1281.
	/// </summary>
	public static int MakeKey(int no, GameSetting.GrapicQuality level) { return no<<8|(int)level; }
}

public class StadiumOptionTBL : Singleton<StadiumOptionTBL>, ITable
{
    private Dictionary<int, StadiumOption> dicData;

    public StadiumOptionTBL()
    {
        dicData = new Dictionary<int, StadiumOption>();
    }

    public override string ToString() { return string.Format("StadiumOptionTBL Size[{0}]", dicData.Count); }

    public bool Initialize() { return LoadData(@"Table", @"Stadium_Option"); }

    public void Destroy() { dicData.Clear(); }

    /// <summary>
    /// Reads one line per team and quality level as a flat token stream, carrying the index i
    /// across the nested loops, so every count in the line decides how many tokens follow it.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
            return false;

        string[] token;

        while (tr.ReadLine(out token))
        {
            int i = 0;
            StadiumOption data = new StadiumOption();

            data.nTeamNO = int.Parse(token[i++]);
            data.eLevel = (GameSetting.GrapicQuality)int.Parse(token[i++]);
            data.nObjectCnt = int.Parse(token[i++]);
            data.objects = new StadiumObject[data.nObjectCnt];

            for (int nObject = 0; nObject < data.objects.Length; ++nObject)
            {
                StadiumObject row = new StadiumObject();
                row.szObject = token[i++];
                row.nMaterialCnt = int.Parse(token[i++]);
                row.materials = new StadiumMaterial[row.nMaterialCnt];

                for (int matNum = 0; matNum < row.materials.Length; ++matNum)
                {
                    StadiumMaterial mat = new StadiumMaterial();
                    mat.szMaterial = token[i++];
                    mat.szShader = token[i++];
                    // valueCount is read here, but its floats come after all the texture groups.
                    mat.valueCount = int.Parse(token[i++]);

                    mat.nTextureCnt = int.Parse(token[i++]);
                    mat.Color = new Color[mat.nTextureCnt];
                    mat.ptTiling = new Vector2[mat.nTextureCnt];
                    mat.ptOffset = new Vector2[mat.nTextureCnt];
                    mat.szTexture = new string[mat.nTextureCnt];

                    // Each texture takes nine tokens: four color floats, two tiling, two offset,
                    // then a texture name. A material with 2 textures and 3 values consumes 4 + 18
                    // + 3 = 25 tokens.
                    for (int texture = 0; texture < mat.nTextureCnt; ++texture)
                    {
                        // InvariantCulture makes "0.5" parse the same on devices whose locale uses
                        // a comma as the decimal mark.
                        mat.Color[texture] = new Color(float.Parse(token[i++], CultureInfo.InvariantCulture), float.Parse(token[i++], CultureInfo.InvariantCulture), float.Parse(token[i++], CultureInfo.InvariantCulture), float.Parse(token[i++], CultureInfo.InvariantCulture));
                        mat.ptTiling[texture] = new Vector2(float.Parse(token[i++], CultureInfo.InvariantCulture), float.Parse(token[i++], CultureInfo.InvariantCulture));
                        mat.ptOffset[texture] = new Vector2(float.Parse(token[i++], CultureInfo.InvariantCulture), float.Parse(token[i++], CultureInfo.InvariantCulture));
                        mat.szTexture[texture] = token[i++];
                    }

                    mat.fValue = new float[mat.valueCount];
                    for (int j = 0; j < mat.valueCount; j++)
                        mat.fValue[j] = float.Parse(token[i++], CultureInfo.InvariantCulture);

                    row.materials[matNum] = mat;
                }
                 data.objects[nObject] = row;
            }
            // A repeated team and level pair makes Dictionary.Add throw.
            dicData.Add(data.uniqueKey, data);
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// Unlike the color table, a miss is logged even when the table is empty.
    /// </summary>
    public static StadiumOption GetData(int nTeamID, GameSetting.GrapicQuality eLevel)
    {
        StadiumOption data = null;
        if (!Inst.dicData.TryGetValue(StadiumOption.MakeKey(nTeamID,eLevel), out data))
        {
            Debug.LogErrorFormat("KeyError. TableName={0} TeamNo={1} Level={2}", Inst.ToString(), nTeamID, eLevel);
            return null;
        }
        return data;
    }

}


public class StadiumLensFlareData
{
    public string path_day;
    public string path_night;
    public int changeInning;
}


public class StadiumData
{
    // 경기장 기본 테이블 *Option
    public int      uID;                    // 구장 고유번호
    public string   name;                   // 구장 이름
    public string   regionName;             // 지역 이름
    public string   resource;               // 구장 존 리소스
    public string   icon;                   // 구장아이콘
    public float    penceL;                 // 펜스 거리 (L)
    public float    penceC;                 // 펜스 거리 (C)
    public float    penceR;                 // 펜스 거리 (R)
    public float    length;                 // 펜스 길이
    public int      home;                   // 홈 팀 번호
    public bool     isUsed;                 // 시즌모드에서 사용되는 홈인가
    public bool     isDome;                 // Roof Open/Close
    public string   HRFlashPath     = null; // HR Flash Resource Path
    public string   HRFirePath      = null; // HR Fire Resource Path
    public string   displayPath     = null; // 전광판 Resource Path
    public string   timePath        = null; // 타임머신 Resource Path
    /// <summary>
    /// Starts null, so readers must check it before using its paths.
    /// </summary>
    public StadiumLensFlareData lensFlareData = null;
    public string   szInitial       = string.Empty;
}
