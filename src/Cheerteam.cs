using UnityEngine;

/// <summary>
/// Charge_01 starts at 301 and the rest count up by one, so Charge_06 is 306; Max is 307, which is
/// one past the last sound and not a count of entries.
/// </summary>
public enum CheerSoundType
{
    Charge_01 = 301,
    Charge_02,
    Charge_03,
    Charge_04,
    Charge_05,
    Charge_06,
    Max,
}

public enum CheerSituationType
{
    isAwayTeamInRunner = 1,      //적팀 주자가 있는 상황
    buildUp,                     //출루를 많이함
    awayTeamIsAtBat,             //적팀이 공격중
    scoringRunner,               //득점권
    takeTheLead,                 //아군의 리드
    scoringRunnerAndTakeTheLead, //득점권 + 리드
    awaySoringRunner,            //적팀의 득점권
    changeInningOrSubstutions,   //이닝 체인지, 혹은 교체 중
    homeTeamIsAtBat, 
    max,
}
