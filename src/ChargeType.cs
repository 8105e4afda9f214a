/// <summary>
/// Purchase data stores these numbers, so keep existing values unchanged.
/// </summary>
public enum ChargeType
{
    /// <summary>
    /// 캐쉬
    /// </summary>
    Cash = 1,

    /// <summary>
    /// 한달권
    /// </summary>
    MontylyPass = 2,
    
    DirectIAP = 3,

    MissionPackage = 4,

    PremiumService = 5,
    
    /// <summary>
    /// 오늘의 상품.
    /// </summary>
    TodayPlayer = 6,
}
