using UnityEngine;
using System;

public static class SystemDefine
{
    public const string szTablePath = TableReader.FOLDER;

    //! 대기속성 테이블의 index	    Meaning	            Unit	    Limit
    //0	    NetworkLatenceTime	    네트워크 지연시간	    (time)	    10 ~ 60
    //1	    SeasonAutoStartDelay	자동경기 Start전 딜레이 (time)	    0.1 ~ 10
    //2	    SeasonAutoResultDelay	자동경기 Result후 딜레이(time)	    0.1 ~ 10

    //! 경기설정용 속성값
    public static float NetworkLatencyTime = 20.0f;     //  0	네트워크 지연시간
    public static float SeasonAutoStartDelay = 2.0f;    //  1	자동경기 Start전 딜레이
    public static float SeasonAutoResultDelay = 2.0f;   //  2	자동경기 Result후 딜레이 (time)

    //--------------------------------------------------------

    public static bool LocalPushAllowShop;      //  3   로컬푸시 상점 진행 뷰어 (true/false)    
    public static bool LocalPushAllowTraining;  //  4   로컬푸시 연습경기 진행여부(true/false)    

    public static int LocalPushNightStartHour = 21;  //  5   로컬푸시가 시작되는 야간 시작시각 
    public static int LocalPushNightEndHour = 8;     //  6   로컬푸시가 종료되는 야간 종료시각

    public static bool IsLocalPushInNight( float second )
    {
        // The offset is added to local time, so the hour checked is the one at which the push
        // would fire.
        DateTime dt = DateTime.Now + TimeSpan.FromSeconds( second );
        // Hours from the end hour up to, but not including, the start hour are daytime. Everything
        // else counts as night and wraps past midnight. With 21 and 8, 20:59 is day, while 21:00
        // and 07:59 are night.
        return !( LocalPushNightEndHour <= dt.Hour && dt.Hour < LocalPushNightStartHour );
    }
}
