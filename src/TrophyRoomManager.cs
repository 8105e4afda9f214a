using Manage;
using System.Collections.Generic;
using Trophy;

/// <summary>
/// 트로피 룸에서 관리하는 데이터 클래스
/// </summary>
public class TrophyRoomManager : Singleton<TrophyRoomManager>
{
    /// <summary>
    /// 내가 가진 트로피 목록
    /// </summary>
    public List<TrophyRoomData> lstTrophyRoomData { get; private set; }

    /// <summary>
    /// 트로피 획득 결과 보상 목록
    /// </summary>
    public List<TrophyRoomData> lstTrophyReward { get; private set; }


    /// <summary>
    /// 리스트 초기화
    /// </summary>
    public void Initialize()
    {
        lstTrophyRoomData = new List<TrophyRoomData>();
        lstTrophyReward = new List<TrophyRoomData>();
    }

    /// <summary>
    /// Only the owned list is released; the reward list stays. Any add or lookup after this throws
    /// until Initialize runs again.
    /// </summary>
    public void Destroy()
    {
        if (lstTrophyRoomData != null)
        {
            lstTrophyRoomData.Clear();
            lstTrophyRoomData = null;
        }
    }

    /// <summary>
    /// 새로운 트로피 데이터를 추가
    /// </summary>
    /// <param name="data">트로피 데이터</param>
    public void AddTrophyData(TrophyRoomData data)
    {
        for (int i = 0; i < lstTrophyRoomData.Count; ++i)
        {
            if (data.UID == lstTrophyRoomData[i].UID)
            {
                lstTrophyRoomData[i] = data;
                return;
            }
        }

        lstTrophyRoomData.Add(data);
    }

    public void AddTrophyDataForReward(int UID, int count)
    {
        // The notice mark is raised on every call, even for a zero count.
        Manage.Utility.CheckNoticeMark_Trophy(true);
        bool isAdd = false;
        bool isNew = false;
        for (int i = 0; i < lstTrophyRoomData.Count; ++i)
        {
            // 기존에 있는 트로피인 경우, 해당 트로피의 갯수 증가
            if (UID == lstTrophyRoomData[i].UID)
            {
                isAdd = true;
                lstTrophyRoomData[i].stackCount += count;
                lstTrophyRoomData[i].totalCount += count;
                break;
            }
        }

        // isNew becomes true when the UID already waits in the reward list; that entry keeps its
        // first count and later awards are not summed into it.
        for (int i = 0; i < lstTrophyReward.Count; ++i)
        {
            if (UID == lstTrophyReward[i].UID)
            {
                isNew = true;
                break;
            }
        }

        // When the trophy is neither owned nor pending, this one object goes into both lists, so
        // later changes to the owned entry also show in the popup.
        TrophyRoomData data = new TrophyRoomData();
        data.UID = UID;
        data.stackCount = count;
        data.totalCount = count;

        // 기존에 가지고 있지 않던 트로피인 경우, 새로 추가
        if (false == isAdd)
            lstTrophyRoomData.Add(data);

        if(false == isNew)
            lstTrophyReward.Add(data);
    }

    /// <summary>
    /// 새로운 트로피 데이터를 추가
    /// </summary>
    /// <param name="UID">트로피 UID</param>
    /// <param name="count">트로피 증감값</param>
    public void AddTrophyData(int UID, int count)
    {
        // count may be negative; for an unowned UID a negative count still creates an entry with
        // that negative stack.
        for (int i = 0; i < lstTrophyRoomData.Count; ++i)
        {
            // 기존에 있는 트로피인 경우, 해당 트로피의 갯수 증가
            if (UID == lstTrophyRoomData[i].UID)
            {
                lstTrophyRoomData[i].stackCount += count;
                lstTrophyRoomData[i].totalCount += count;
                return;
            }
        }

        // 기존에 가지고 있지 않던 트로피인 경우, 새로 추가
        TrophyRoomData data = new TrophyRoomData();
        data.UID = UID;
        data.stackCount = count;
        data.totalCount = count;

        lstTrophyRoomData.Add(data);
    }

    /// <summary>
    /// 트로피 데이터를 반환
    /// </summary>
    /// <param name="UID">트로피 UID</param>
    public TrophyRoomData GetTrophyData(int UID)
    {
        foreach (TrophyRoomData data in lstTrophyRoomData)
        {
            TrophyRoomData roomData = data;

            if (UID == roomData.UID)
            {
                return roomData;
            }            
        }

        return null;
    }


    /// <summary>
    /// 유효한 트로피의 UID를 반환
    /// </summary>
    /// <param name="UID">트로피 UID</param>
    /// <returns>유효한 트로피 UID (없을 경우 0 반환)</returns>
    public int GetValidTrophyUID(int UID)
    {
        TrophyRoomData targetData = null;
        int validUID = 0;

        TrophyTBLData tblData = TrophyTBL.GetData(UID);
        if (null == tblData)
        {
            return 0;
        }

        // The last qualifying entry in list order wins. Example: asked difficulty 2, stacked
        // entries of the same kind with difficulty 3 then 2 give the difficulty-2 UID.
        foreach (TrophyRoomData data in lstTrophyRoomData)
        {
            TrophyRoomData checkData = data;
            // Qualifying entries have table data, the same kind, a positive stack and a difficulty
            // no lower than requested.
            if (null == checkData.tblData)
            {
                continue;
            }

            if (tblData.kind != checkData.tblData.kind)
            {
                continue;
            }

            if (0 >= checkData.stackCount)
            {
                continue;
            }

            // 우선순위 2위: 트로피의 난이도 비교
            if (tblData.difficulty > checkData.tblData.difficulty)
            {
                continue;
            }

            targetData = checkData;
            validUID = targetData.UID;
        }

        return validUID;
    }

    /// <summary>
    /// 트로피의 정보를 갱신
    /// </summary>
    public void SetTrophyInfo(int UID, int rank, int totalCount)
    {
        // UID 0 is ignored. A new entry gets rank and total but keeps the default stack count.
        if (0 != UID)
        {
            TrophyRoomData data = GetTrophyData(UID);
            if (null == data)
            {
                data = new TrophyRoomData();
                data.UID = UID;             // 트로피 UID
                data.rank = rank;           // 글로벌 랭크
                data.totalCount = totalCount;      // 총 보유 갯수

                lstTrophyRoomData.Add(data);
            }
            else
            {                
                // Zero means no change, so an existing rank or total can never be set back to 0
                // here.
                if (0 != rank)
                    data.rank = rank;           // 글로벌 랭크

                if (0 != totalCount)
                    data.totalCount = totalCount;      // 총 보유 갯수
            }
        }


    }

    /// <summary>
    /// 트로피 데이터를 제거
    /// </summary>
    /// <param name="UID">트로피 UID</param>
    public void RemoveTrophyData(int UID)
    {
        if (0 >= UID)
            return;

        // Removing inside foreach works only because break follows at once; continuing would throw
        // InvalidOperationException.
        foreach (TrophyRoomData data in lstTrophyRoomData)
        {
            TrophyRoomData roomData = data;
            if(UID == roomData.UID)
            {
                lstTrophyRoomData.Remove(roomData);
                break;
            }                
        }
    }


    /// <summary>
    /// 트로피 데이터를 제거
    /// </summary>
    /// <param name="UID">트로피 UID</param>
    public void RemoveTrophyData(int UID, int count)
    {
        if (0 >= UID)
            return;

        for( int i = 0; i < lstTrophyRoomData.Count;++i)
        {
            if( UID == lstTrophyRoomData[i].UID)
            {                
                // totalCount is left as is. Example: stack 3, count 5 gives -2, and the entry is
                // removed.
                lstTrophyRoomData[i].stackCount -= count;

                if (0 >= lstTrophyRoomData[i].stackCount)
                {
                    lstTrophyRoomData.Remove(lstTrophyRoomData[i]);
                }

                break;
            }
        }
    }


    /// <summary>
    /// 획득한 트로피 결과 보상창 띄우기
    /// </summary>
    public void OpenTrophyResultBox()
    {
        if (lstTrophyReward != null)
        {
            // Rewards are shown once: the list is emptied after the popup is opened with it.
            if (0 < lstTrophyReward.Count)
            {
                TrophyRewardResultBoxUI.Open(lstTrophyReward);
                lstTrophyReward.Clear();
            }
        }
    }


    public void SortTrophyRoomData()
    {
        // Difficulty, then kind, both ascending. Every entry needs tblData or the compare throws.
        // List.Sort is unstable, so full ties keep no set order.
        lstTrophyRoomData.Sort(Compare);
    }

    private int Compare(TrophyRoomData left, TrophyRoomData right)
    {
        int rank = CompareByDifficulty(left, right);
        if (0 != rank)
            return rank;

        return CompareByKind(left, right);
    }
    private int CompareByDifficulty(TrophyRoomData left, TrophyRoomData right)
    {
        if(left.tblData.difficulty <= right.tblData.difficulty)
        {
            if(left.tblData.difficulty < right.tblData.difficulty)
            {
                return -1;
            }
            return 0;
        }

        return 1;
    }
    private int CompareByKind(TrophyRoomData left, TrophyRoomData right)
    {
        if (left.tblData.kind <= right.tblData.kind)
        {
            if (left.tblData.kind < right.tblData.kind)
            {
                return -1;
            }
            return 0;
        }

        
        return 1;        
    }
}
