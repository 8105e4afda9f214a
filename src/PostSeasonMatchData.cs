using UnityEngine;

/// <summary>
/// One series pairing of two seeds; nextSeriesMatchNo and nextSeriesSeedNo link it into the
/// following series.
/// </summary>
public class PostSeasonMatchData
{
	public int seriesCase;			//시리즈 매치케이스
	public int seriesType;			//시리즈 타입
	public int seriesStringID;		//시리즈 텍스트 ID
	public int seriesMatchNo;		//시리즈 매치 번호
	public int firstSeedNo;			//1st시드 번호
	public int secondSeedNo;		//2nd시드 번호
	public int victoryPoint;		//승자 점수
	public int bonusPoint;			//홈경기 승점 이득
	public int nextSeriesMatchNo;	//다음시리즈 매치 번호
	public int nextSeriesSeedNo;	//다음시리즈 시드 번호
	public string emblemName;		//엠블럼 이미지 이름
}

public class PostSeasonScheduleData
{
	public int seriesType;			//시리즈 타입
	public int round;				//경기 라운드
	public int homeTeam;			//홈 팀 인덱스
	public int awayTeam;			//이방 팀 인덱스
}
