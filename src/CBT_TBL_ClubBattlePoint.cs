/*
    point 테이블 클래스 정의
*/
using System.Collections.Generic;

// -------------------------------------------------------------
// 포인트 하나의 정보 저장
// -------------------------------------------------------------
public class ClubBattleClassPointInfo
{
    /// <summary>
    /// Per-point entry: a type byte, its value and the text ID that labels it.
    /// </summary>
    public byte pointType;
    public int pointValue;
    public int stringID; 
}

// -------------------------------------------------------------
// 클래스별 포인트 정보 
// -------------------------------------------------------------
public class ClubBattlePointData
{
    public byte userClass;
    /// <summary>
    /// The list of point entries belonging to the class given by userClass.
    /// </summary>
    public List<ClubBattleClassPointInfo> lstData;
}
