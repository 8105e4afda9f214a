//-------------------------------------------------------------------------------
//! TeamAbilityLineBO.txt : 팀 능력 그리기용 데이터 - 화살표 방향까지 정해주자
public class TeamAbilityLineData
{
    public    int               teamAbilityID;       // 팀능력 인과계 ID
    public    int               endTeamAbilityID;    // 라인 이어주는 팀능력 인과계 ID
    public    int               index;               // 라인 최초 시작 순으로
    public    int               row;     // 행 
    public    int               column;  // 열
    /// <summary>
    /// Same 1-based to 0-based shift as TeamAbilityCreateData, so line positions compare directly
    /// with node positions.
    /// </summary>
    public TreePosition pos { get { return new TreePosition(row-1, column-1); } }

    public TeamAbilityType playerType
    {
        get
        {
            // The type comes from the thousands digit of the ID. For example, 1203 gives Batter,
            // 5010 gives Pitcher, and 2004 falls through to All.
            if( ( teamAbilityID / 1000 ) == 1 )
                return TeamAbilityType.Batter;
            else if( (teamAbilityID / 1000 ) == 5 )
                return TeamAbilityType.Pitcher;
            return TeamAbilityType.All;
        }
    }
    public    DirectionType     type;               // 0:→;1:↓ 2:←;3:↑

    public TeamAbilityLineData()
    {
    }
}
