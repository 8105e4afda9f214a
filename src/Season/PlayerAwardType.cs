using UnityEngine;

namespace Season
{
	//시즌 종료 후 선수에게 수여하는 어워드 
	public enum PlayerAwardType
	{
		/// <summary>
		/// None is used when the award's player cannot be found.
		/// </summary>
		None		= 0,			//none로 해놨는데 이선수를 찾을수없을때 사용될수 있음 예외처리?!
		Golden_P	= 1,			//투수골든글러브
		Golden_C	= 2,			//포수골든글러브
		Golden_1B	= 3,			//1루수골든글러브
		Golden_2B	= 4,			//2루수골드글러브
		Golden_3B	= 5,			//3루수골드글러브
		Golden_SS	= 6,			//유격수골든글러브
		Golden_LF	= 7,			//좌익수
		Golden_CF	= 8,			//중견수
		Golden_RF	= 9,			//우익수
		Golden_DH	= 10,			//지명타자
		
		
		/// <summary>
		/// Values 11 to 25 are unassigned. The named awards keep fixed values, so stored awards
		/// stay valid.
		/// </summary>
		Best_Pitcher	= 26,		//베스트투수어워드
		Best_Batter		= 27,		//베스트타자어워드
		Season_MVP		= 28,		//시즌 MVP
		Series_MVP		= 29,		//시리즈mvp
		Best_CP			= 30,		//컨트롤 포인트
		/// <summary>
		/// MaxType is 31, the value after the highest award, not the number of awards.
		/// </summary>
		MaxType,
	}
}
