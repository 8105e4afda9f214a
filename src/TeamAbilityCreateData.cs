using UnityEngine;

//-------------------------------------------------------------------------------
/*
기본 트리 구조

2 - 6 - 12
		13 - 21
3 - 7 - 14 - 22

으로 1,2,3 단계로 3개씩 세팅된다 1-4/6-9/11-14

용도에 따라 PlayerCrate, PlayerDestroy, TeamCreate, TeamDestroy로 나뉘며

PlayerCrate : 인과계 선수 8개 생성
PlayerDestroy : 인과계 선수 8개 파괴(자동 파괴)
TeamCreate : 인과계 팀 HP 회복 생성
TeamDestory : 인과계 팀 HP 회복 파괴(자동 파괴)
*/
//-------------------------------------------------------------------------------
public enum TeamAbilityDirectionType
{
    LeftToRight = 0,    // 왼쪽에서 오른쪽으로 생성됨
    UpToDown    = 1,
    RightToLeft = 2,    // 오른쪽에서 왼쪽으로 생성됨
    DownToUp    = 3,
}

public struct TreePosition
{
    public int row;     // 행 No
    public int column;  // 열 No

    public TreePosition( int row, int column)
    {
        this.row = row;
        this.column = column;
    }

    public TreePosition( TreePosition pos )
    {
        this.row = pos.row;
        this.column = pos.column;
    }

    /// <summary>
    /// Equal only when both row and column match. != is its exact negation.
    /// </summary>
    public static bool operator ==(TreePosition dest, TreePosition sour)
    {
        if (dest.column == sour.column)
        {
            if (dest.row == sour.row)
                return true;
        }
        return false;
    }

    public static bool operator !=(TreePosition dest, TreePosition sour)
    {
        if (dest.column == sour.column)
        {
            if (dest.row == sour.row)
                return false;
        }
        return true;
    }
}

//-------------------------------------------------------------------------------
//! TeamAbilityCreateBO.txt : 생성에 필요한 데이터
//-------------------------------------------------------------------------------
public class TeamAbilityCreateData
{
    /// <summary>
    /// These counts set how many cells LoadData reads for each row, so they must match the file
    /// layout.
    /// </summary>
    public static int treeCount = 4;   // 부모, 자식군 카운트
    public static int trophyCount = 4;
    public static int playerCount = 8;

    public int teamAbilityID;   // 능력 ID
    public int teamAbilityType; // 0 : 생성/1 : 소멸
    public int[] parentID;  // 부모 찾기 ( 트리를 얼마나 중복해서 그릴지가 low 갯수)
    public int[] childeID;  // 자식 찾기

    public int completeTime;
    /// <summary>
    /// completeTime is in minutes. For example, 5 gives 300 seconds, and zero or a negative value
    /// gives 0.
    /// </summary>
    public int completeTimeSec  { get { return completeTime <= 0 ? 0 : completeTime * 60;  } }
    
    /// <summary>
    /// True only for the Destroy type. Every other type value counts as non-BM.
    /// </summary>
    public bool isBM            { get { return teamAbilityType == (int)TeamAbilityEffectType.Destroy;  } }   // Type이 소멸이면 BM

    public int row;
    /// <summary>
    /// Table row and column are 1-based, while the position is 0-based. For example, row 1, column
    /// 3 gives (0, 2).
    /// </summary>
    public TreePosition treePosition { get { return new TreePosition( row-1, column-1 ); } }

    public TrophyMaterial[] trophyDatas;
    public PlayerMaterial[] playerDatas;

    public int column;
}
