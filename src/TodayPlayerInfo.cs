/// <summary>
/// Holds one player slot's price, cost and selection state. CreatePlayerBase sets the identity and
/// builds the card. Setting eventPer derives the discounted refresh cost from costValue, so
/// costValue must be set first. Copy mirrors every field from another instance.
/// </summary>
public class TodayPlayerInfo
{
    public int playerID { get; private set; }
    public byte enchant { get; private set; }
    public byte rank { get; private set; }
    public long price = 0;
    public byte costKind = 0;
    public int costValue = 0;
    public byte eventPer
    {
        set
        {
            isDiscountEvt = value > 0;
            // For example, costValue 200 with eventPer 25 gives 200 - 50 = 150, and the cast drops
            // any fraction.
            refreshCost = (long)(costValue - (costValue * (value / 100f)));
        }
    }
    public long refreshCost { get; private set; }
    public bool isDiscountEvt { get; private set; }
    
    public int slotIndex = -1;
    public bool isSelect = false;
    public PlayerBase playerBase { get; private set; } = null;

    public void CreatePlayerBase(int playerID, byte enchant, byte rank)
    {
        this.playerID = playerID;
        this.enchant = enchant;
        this.rank = rank;

        playerBase = PlayerFactory.BuildNewCard(playerID, enchant, rank);
    }

    public void Copy(TodayPlayerInfo info)
    {
        slotIndex = info.slotIndex;

        price = info.price;
        costKind = info.costKind;
        costValue = info.costValue;

        // 괄호 read only 변수
        playerID = info.playerID;
        enchant = info.enchant;
        rank = info.rank;
        isDiscountEvt = info.isDiscountEvt;
        refreshCost = info.refreshCost;
        // This shares the same PlayerBase reference instead of building a new card.
        playerBase = info.playerBase;

        isSelect = info.isSelect;
    }
}
