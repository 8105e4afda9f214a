/// <summary> 잠금해제 타입 </summary>
public enum GoodsState : int
{
    /// <summary>
    /// Zero means none, so an unset field reads as None.
    /// </summary>
    None = 0,
    Ing,			// 잠금해제 진행중
    CoolTime,		// 잠금해제 대기시간(쿨타임)
}

/// <summary> 카드 교환 타입 </summary>
public enum EquipExchangeType : int
{
    /// <summary>
    /// Zero means no exchange type, matching a default-initialized field.
    /// </summary>
    Exchange_None = 0,
    Exchange_Normal,            // 일반 - 포인트로 교환
    Exchange_Event,             // 이벤트 - 재화로 교환
};
