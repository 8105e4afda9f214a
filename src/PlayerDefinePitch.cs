using UnityEngine;

/// <summary>
/// Plain record for one pitch type. The byte fields can hold only 0 to 255. Each axis has two start
/// points, one for each speed named in the field.
/// </summary>
public class PlayerDefinePitch
{
    public int uID;

    // 영문 구종이름
    public string korName;

    // 구종이름 StringID
    public int stringID;

    // 조건문을 위한 구종 이름
    public int commonStrID;

    // UI Icon Name
    public string icon;

    // UI Icon Name
    public string icon2;

    // 오브젝트 종류
    public byte pitchGroup;

    // 돌리는 방향
    public byte pitchTurn;

    // 회전수(40~55)
    public byte pitchTurnCount4055;

    // 회전수(56~70)
    public byte pitchTurnCount5670;

    // 회전수(71~85)
    public byte pitchTurnCount7185;

    // 회전수(86~100)
    public byte pitchTurnCount86100;

    // 회전수(101~120)
    public byte pitchTurnCount101120;

    // 회전수(121~150)
    public byte pitchTurnCount121150;

    // 구종 PitchingViewEx X축 시작점(X / 100 속도)
    public float pitchStartX100;

    // 구종 PitchingViewEx X축 시작점(X / 40 속도)
    public float pitchStartX40;

    // 구종 PitchingViewEx Y축 시작점(Y / 100 속도)
    public float pitchStartY100;

    // 구종 PitchingViewEx Y축 시작점(Y / 40 속도)
    public float pitchStartY40;
}
