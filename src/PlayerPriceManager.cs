/*
 * Caches player prices in memory, keyed by the combination of player ID, enchant and rank, each
 * entry carrying its own expiry timer. Callers build a key list from collection card data and pass
 * it to Checking, which prunes the cache and strips out keys that already have a price, so only
 * the remaining keys need requesting. Fetched prices go in through Add, and Get reads them back,
 * returning 0 for unknown keys.
 */
using System.Collections.Generic;

public class PlayerPrice
{
    public int    playerID  = 0;
    public int    enchant   = 0;
    public int    rank      = 0;
    public long   price     = 0;
    /// <summary>
    /// Started by Set with the remaining seconds; Clean later drops entries whose timer reports
    /// expiry.
    /// </summary>
    public ExpireTimer    expireTimer = new ExpireTimer();

    public PlayerPrice(int playerID, int enchant, int rank, long price, int remainSec)
    {
        Set(playerID, enchant, rank, price, remainSec);
    }

    public void Set(int playerID, int enchant, int rank, long price, int remainSec)
    {
        this.playerID = playerID;
        this.enchant = enchant;
        this.rank = rank;
        this.price = price;
        expireTimer.Active(remainSec);
    }

    /// <summary>
    /// Copies every field from another entry and restarts this entry's timer from that entry's
    /// timer seconds, so the object already stored in the dictionary stays the same instance.
    /// </summary>
    public void Set(PlayerPrice price)
    {
        Set(price.playerID, price.enchant, price.rank, price.price, price.expireTimer.seconds);
    }
}

public class PlayerPriceManager : Singleton<PlayerPriceManager>
{
    /// <summary>
    /// Keys match only when all three fields match. The hash XORs them, so different keys can share
    /// a hash: (5,1,2) and (6,2,2) both give 6, and Equals still tells them apart.
    /// </summary>
    public class PriceComparer : IEqualityComparer<PriceKey>
    {
        bool IEqualityComparer<PriceKey>.Equals(PriceKey lhs, PriceKey rhs)
        {
            return lhs.playerID == rhs.playerID && lhs.enchant == rhs.enchant && lhs.rank == rhs.rank;
        }

        int IEqualityComparer<PriceKey>.GetHashCode(PriceKey obj)
        {
            return (obj.playerID ^ obj.enchant ^ obj.rank).GetHashCode();
        }
    }

    public Dictionary<PriceKey, PlayerPrice> dicPrices = new Dictionary<PriceKey, PlayerPrice>(new PriceComparer());

    /// <summary>
    /// Returns null when the data or its card list is null. Otherwise it returns one key per card,
    /// in card order, built from the card's UID, enchant and rank.
    /// </summary>
    public static List<PriceKey> MakeKeyList(CollectionData data)
    {
        if (data == null)
            return null;

        List<CollectionListItemData> cardLst = data.GetCardInfo();

        if (cardLst == null)
            return null;

        List<PriceKey> product = new List<PriceKey>(cardLst.Count);

        for (int i = 0; i < cardLst.Count; i++)
            product.Add(new PriceKey(cardLst[i].CardUID, cardLst[i].CardEnchantValue, cardLst[i].CardRankValue));

        return product;
    }
    /// <summary>
    /// Size limit: once the cache holds this many entries or more, Clean empties it completely.
    /// </summary>
    private int cleanCount { get { return 500; } }
    /// <summary>
    /// A new key adds the given object itself. An existing key keeps its stored object and
    /// overwrites its fields, which also restarts that entry's timer.
    /// </summary>
    public void Add(PlayerPrice priceInfo)
    {
        PriceKey key = new PriceKey(priceInfo.playerID, priceInfo.enchant, priceInfo.rank);
        if (dicPrices.ContainsKey(key) == false)
            dicPrices.Add(key, priceInfo);
        else
        dicPrices[key].Set(priceInfo);
    }

    /// <summary>
    /// A missing key returns 0, so a cached price of 0 looks the same as no price.
    /// </summary>
    public long Get(PriceKey key)
    {
        if(dicPrices.Count > 0)
            return dicPrices.ContainsKey(key) ? dicPrices[key].price : 0;
        return 0;
    }

    public long Get(int playerID, byte enchant, byte rank)
    {
        return Get(new PriceKey(playerID, enchant, rank));
    }

    /// <summary>
    /// Expired keys are gathered first and removed afterwards, because removing from a dictionary
    /// while enumerating it throws. If 500 or more entries survive, the whole cache is dropped.
    /// </summary>
    public void Clean()
    {
        List<PriceKey> expiredKeys = new List<PriceKey>();
        foreach (var item in dicPrices)
        {
            if (item.Value.expireTimer.isExpire == true)
                expiredKeys.Add(item.Key);
        }

        for (int i = 0; i < expiredKeys.Count; i++)
            dicPrices.Remove(expiredKeys[i]);

        if (cleanCount <= dicPrices.Count)
        {
            Clear();
        }
    }

    public void Clear()
    {
        dicPrices.Clear();
    }

    /// <summary>
    /// Walks the list backwards so RemoveAt does not shift indexes it has yet to visit. The list is
    /// pruned in place down to keys not yet cached, and the method returns true when nothing is
    /// left to request or the list is null.
    /// </summary>
    public bool Checking(ref List<PriceKey>lstReq)
    {
        if (cleanCount <= dicPrices.Count)
            Clean();

        if (lstReq == null)
            return true;

        for (int i = lstReq.Count - 1; i >= 0; i--)
        {
            if (dicPrices.ContainsKey(lstReq[i]))
                lstReq.RemoveAt(i);
        }
        return lstReq.Count <= 0;
    }
}
