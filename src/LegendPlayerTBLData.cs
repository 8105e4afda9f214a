/// <summary>
/// Plain record with a default for every field. The default position None is -1, which lies outside
/// the BATTER/PITCHER pair.
/// </summary>
public class LegendPlayerTBLData
	{
	public int				legendUID				= 0;						// 레전드 UID
	public int 				playerID				= 0;						// 베이스 PlayerTBL의 ID 6자리
	public Position			position				= Position.None;			// 포지션
	public int				hallOfFameYear			= 0;						// 명예의 전당 등재 연도			예) "2004"
	public float			hallOfFameYearRate		= 0;						// 명예의 전당 등재 비율			예) 84.0 (84% 지지율 명예의전당 등재)	
	public int				mvpCount				= 0;						// 최우수 선수상 획득 횟수			예) 1
	public int				CyYoungCount			= 0;						// 사이영상 획득 횟수				예) 0
	public int				goldGloveCount			= 0;						// 골드글러브 획득 횟수				예) 10
	public int				pomCount				= 0;						// 포스트시즌 최우수 선수상 횟수	예) 1 
	public int				allStarCount			= 0;						// 올스타전 참가 횟수				예) 10
	public int				retiredNumber			= 0; 						// 은퇴 번호						예) 00
	public int				desc					= 0;						// 레전드 선수 설명
	public int				releaseNo				= 0;						// 해당 레전드 카드 이미지 번호

	/// <summary>
	/// Numbered from -1 so that None stays apart from BATTER (0) and PITCHER (1).
	/// </summary>
	public enum Position
		{
		None = -1,  //임시DB를 위한 값
		BATTER = 0, 
		PITCHER,
		};
	};
