using UnityEngine;

//HomerunWeeklyResultRewardTBL
//이 파일은 CSTableLoader.exe 도구로 자동 생성됩니다.
/// <summary>
/// 항목별 설정 클래스
/// </summary>
public class HomerunWeeklyResultRewardData
{
    //순위 MIN
    public int rankingMIN;

    //순위 MAX
    public int rankingMAX;

    //보상 금액
    public int rewardMoney;

    //보상 아이템 1
    public int rewardItem;

    //보상 아이템 1 수량
    public int rewardItem_Value;

    //보상 아이템 2
    public int rewardItem2;

    //보상 아이템 2 수량
    public int rewardItem2_Value;
}
