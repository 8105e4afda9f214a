using System.Collections.Generic;

/// <summary>
/// 트레이드 정보: the terms a trade was offered under and the cards it used up.
/// </summary>
public class TradeInfo
{
    public bool IsUpOffer;
    public bool IsUpOverall;
    public byte league;
    public byte division;
    public List<TradeMatData> listMatData;
}

/// <summary>
/// A card given up as trade material.
/// </summary>
public class TradeMatData
{
    public int playerID;
    public byte enchantValue;
}
