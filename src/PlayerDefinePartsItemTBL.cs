using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 품질에 따라서 표현되는 옵션 값
/// </summary>
public class PartsItemOption
{
    /// <summary>
    /// 품질
    /// </summary>
    public GameSetting.GrapicQuality eOption;
    /// <summary>
    /// 머터리얼 총 개수
    /// </summary>
    public int nMaterialCount;
    /// <summary>
    /// 첫번째 머터리얼 이름
    /// </summary>
    public string szMaterial1;
    /// <summary>
    /// 첫번째 노멀 머터리얼 이름
    /// </summary>
    public string szNormal1;
    /// <summary>
    /// 첫번째 큐브 머터리얼 이름
    /// </summary>
    public string szCube1;
    /// <summary>
    /// 첫번째 텍스쳐 팔레트 상대경로명
    /// </summary>
    public string szTexture1Path;
    /// <summary>
    /// 첫번째 텍스쳐 팔레트 명
    /// </summary>
    public string szTexture1;
    /// <summary>
    /// 첫번째 텍스쳐 팔레트에서 적용할 색상 위치
    /// </summary>
    public int nColor1;
    /// <summary>
    /// 두번째 머터리얼 이름
    /// </summary>
    public string szMaterial2;
    /// <summary>
    /// 두번째 노멀 머터리얼 이름
    /// </summary>
    public string szNormal2;
    /// <summary>
    /// 두번째 큐브 머터리얼 이름
    /// </summary>
    public string szCube2;
    /// <summary>
    /// 두번째 텍스쳐 팔레트 상대경로명
    /// </summary>
    public string szTexture2Path;
    /// <summary>
    /// 두번째 텍스쳐 팔레트 명
    /// </summary>
    public string szTexture2;
    /// <summary>
    /// 두번째 텍스쳐 팔레트에서 적용할 색상 위치
    /// </summary>
    public int nColor2;
}

/// <summary>
/// 장비 아이템 데이타
/// </summary>
public class PartsItemData
{
    /// <summary>
    /// PartsID
    /// </summary>
    public int nPartsID;
    /// <summary>
    /// 아이템 명
    /// </summary>
    public string szName;
    /// <summary>
    /// 장비 사용 파츠위치
    /// </summary>
    public PlayerEquipParts eType;   //  투수0구,포수1구,타자2구
    /// <summary>
    /// 남여구분
    /// </summary>
    public int nSex; //남=0, 여=1, 공용=-1
    /// <summary>
    /// 메쉬 파일명(.dat)
    /// </summary>
    public string szMesh;
    /// <summary>
    /// 품질옵션 (높음, 중간, 낮음)
    /// </summary>
    public PartsItemOption[] option;

    public PartsItemData()
    {
    }
};

/// <summary>
/// Holds one PartsItemData per nPartsID, filled from the PartsItem table.
/// </summary>
public class PlayerDefinePartsItemTBL : Singleton<PlayerDefinePartsItemTBL>, ITable
{
    // Key is PartsID
    private Dictionary<int, PartsItemData> dicData;

    public PlayerDefinePartsItemTBL()
    {
        dicData = new Dictionary<int, PartsItemData>();
    }

    public override string ToString()
    {
        return string.Format("PlayerDefinePartsItemTBL Count:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Table", "PartsItem");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        string[] szData;

        PartsItemData data;
        int nData;
        int value;
        PartsItemOption parsItem;

        if (reader.Open(path, file) == false)
            return false;

        // Each row needs 47 cells: five item fields, then three option blocks of 14 cells each.
        while (reader.ReadLine(out szData))
        {
            data = new PartsItemData();

            nData = 0;
            //아이템 ID
            data.nPartsID = int.Parse(szData[nData++]);
            //장비이름
            data.szName = szData[nData++];
            //타입
            data.eType = (PlayerEquipParts)int.Parse(szData[nData++]);
            //아이템 Sex
            data.nSex = int.Parse(szData[nData++]);
            //메쉬 정보
            data.szMesh = szData[nData++];

            // An option's index is the position of its block in the row, not its eOption value.
            // eOption is read separately from the file, so index and quality agree only as far as
            // the table keeps that order.
            data.option = new PartsItemOption[3];

            // 품질에 대한 값
            // 순서 : 높음 - 중간 - 낮음
            value = 0;
            while (data.option.Length > value)
            {
                parsItem = new PartsItemOption();

                // The int is cast without validation, so an out-of-range number becomes an unnamed
                // GrapicQuality value.
                parsItem.eOption = (GameSetting.GrapicQuality)int.Parse(szData[nData++]);
                // Both material sets are read for every block whatever nMaterialCount says, so
                // each block always spans 14 cells.
                parsItem.nMaterialCount = int.Parse(szData[nData++]);

                // 첫번째 머터리얼들
                parsItem.szMaterial1 = szData[nData++];
                // 첫번째 노멀 머터리얼
                parsItem.szNormal1 = szData[nData++];
                // 첫번째 큐브 머터리얼
                parsItem.szCube1 = szData[nData++];
                // 첫번째 텍스쳐 팔레트 상대경로명
                parsItem.szTexture1Path = szData[nData++];
                // 첫번째 텍스쳐 팔레트 명
                parsItem.szTexture1 = szData[nData++];
                // 첫번째 텍스쳐 팔레트에서 적용할 색상 위치
                parsItem.nColor1 = int.Parse(szData[nData++]);

                // 두번째 머터리얼들
                parsItem.szMaterial2 = szData[nData++];
                // 두번째 노멀 머터리얼
                parsItem.szNormal2 = szData[nData++];
                // 두번째 큐브 머터리얼
                parsItem.szCube2 = szData[nData++];
                // 두번째 텍스쳐 팔레트 상대경로명
                parsItem.szTexture2Path = szData[nData++];
                // 두번째 텍스쳐 팔레트 명
                parsItem.szTexture2 = szData[nData++];
                // 두번째 텍스쳐 팔레트에서 적용할 색상 위치
                parsItem.nColor2 = int.Parse(szData[nData++]);

                // 할당
                data.option[value] = parsItem;

                ++value;
            }

            // Dictionary.Add throws on a repeated nPartsID, which ends the load.
            dicData.Add(data.nPartsID, data);
        }

        reader.Close();
        return true;
    }

    // 사용되는 시점에는 Dictionary 내용이 변경되지 않음
    public static Dictionary<int, PartsItemData> GetDicData()
    {
        return Singleton<PlayerDefinePartsItemTBL>.Inst.dicData;
    }

    /// <summary>
    /// 파츠 정보 반환
    /// </summary>
    public static PartsItemData GetData(int nPartsID)
    {
        PartsItemData data = null;

        if (Singleton<PlayerDefinePartsItemTBL>.Inst.dicData.TryGetValue(nPartsID, out data))
        {
            return data;
        }
        else
        {
            Debug.LogErrorFormat("{0} Error PartsID {1}",
                                 Singleton<PlayerDefinePartsItemTBL>.Inst.ToString(),
                                 nPartsID);
        }

        return null;
    }
}
