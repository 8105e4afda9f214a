/*
 * Keeps a list of StaffBase cards. Cards are added directly or built through StaffBase.BuildCard.
 * Lookups and removal work by unique ID or staff ID. Queries take a dgIsEqualCard predicate. The
 * static Is* methods are ready-made predicates that test staffData.position and, in the Roster and
 * NonAllRoster variants, IsIncludeToRoster(). The list is the only state. Every member reads or
 * changes it in place, and the lookups scan it linearly and stop at the first match in insertion
 * order.
 */
using System.Collections.Generic;

public class StaffBaseList
{
    /// <summary>
    /// Predicate passed to GetStaffs and GetStaffCount; returning true selects the card.
    /// </summary>
    public delegate bool dgIsEqualCard(StaffBase card);

    /// <summary>
    /// The setter is private, but the list itself is returned by reference, so callers can still
    /// add or remove entries directly.
    /// </summary>
    public List<StaffBase> cards { get; private set; }

    public StaffBaseList(int count)
    {
        // count only sets the initial capacity; the list starts empty.
        this.cards = new List<StaffBase>(count);
    }

    public int cardCount
    {
        get { return this.cards.Count; }
    }

    /// <summary>
    /// Read-only indexer; an out-of-range index throws ArgumentOutOfRangeException from List.
    /// </summary>
    public StaffBase this[int index]
    {
        get { return this.cards[index]; }
    }

    public void CleanUp()
    {
        this.cards.Clear();
    }

    public bool AddCard(StaffBase card)
    {
        // Null is refused here, and false tells the caller nothing was added. The scans below
        // dereference every entry.
        if (card == null) return false;
        this.cards.Add(card);
        return true;
    }

    public StaffBase BuildCard(int uniqueID, int staffID)
    {
        // Creation is left to StaffBase.BuildCard. On a null result the list is unchanged and null
        // is passed back.
        StaffBase card = StaffBase.BuildCard(uniqueID, staffID);
        if (card == null) return null;
        this.cards.Add(card);
        return card;
    }

    public StaffBase RemoveCard(int uniqueID)
    {
        StaffBase card = null;
        // With duplicate unique IDs only the first match is removed. The result is null when
        // nothing matches.
        for (int cnt = 0; cnt < this.cards.Count; ++cnt)
        {
            if (this.cards[cnt].uniqueID != uniqueID)
                continue;
            card = this.cards[cnt];
            // Remove searches the list again and shifts later entries down, so the loop breaks at
            // once instead of continuing with stale indices.
            this.cards.Remove(card);
            break;
        }

        return card;
    }

    public StaffBase FindCard(int uniqueID)
    {
        for (int cnt = 0; cnt < this.cards.Count; ++cnt)
        {
            if (this.cards[cnt].uniqueID != uniqueID)
                continue;
            return this.cards[cnt];
        }

        return null;
    }

    /// <summary>
    /// Matches on staffID instead of uniqueID and returns the first such card or null.
    /// </summary>
    public StaffBase FindCard2CardID(int staffID)
    {
        for (int cnt = 0; cnt < this.cards.Count; ++cnt)
        {
            if (this.cards[cnt].staffID != staffID)
                continue;
            return this.cards[cnt];
        }

        return null;
    }

    public List<StaffBase> GetStaffs(dgIsEqualCard isEqualCard)
    {
        List<StaffBase> list = new List<StaffBase>();
        using (List<StaffBase>.Enumerator enumerator = this.cards.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                StaffBase current = enumerator.Current;
                if (!isEqualCard(current))
                    continue;
                list.Add(current);
            }
        }

        return list;
    }

    /// <summary>
    /// A card is kept only when the predicate holds and its IsIncludeToRoster(roster) equals
    /// isInclude. For example, IsBatter with isInclude false yields batters outside that roster.
    /// </summary>
    public List<StaffBase> GetStaffs(dgIsEqualCard isEqualCard, int roster, bool isInclude = true)
    {
        List<StaffBase> list = new List<StaffBase>();
        using (List<StaffBase>.Enumerator enumerator = this.cards.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                StaffBase current = enumerator.Current;
                if (!isEqualCard(current) || isInclude != current.IsIncludeToRoster(roster))
                    continue;
                list.Add(current);
            }
        }

        return list;
    }

    /// <summary>
    /// Counts the same cards that GetStaffs with this predicate would return, without building a
    /// list.
    /// </summary>
    public int GetStaffCount(dgIsEqualCard isEqualCard)
    {
        int count = 0;
        using (List<StaffBase>.Enumerator enumerator = this.cards.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                StaffBase current = enumerator.Current;
                if (!isEqualCard(current))
                    continue;
                ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// Match-all predicate: GetStaffs(IsStaff) returns a new list holding every card.
    /// </summary>
    public static bool IsStaff(StaffBase card)
    {
        return true;
    }

    public static bool IsManager(StaffBase card)
    {
        return card.staffData.position.Equals((int)Staff.Position.Manager);
    }

    /// <summary>
    /// True for the Batter or Pitcher position; a Manager gives false.
    /// </summary>
    public static bool IsCoach(StaffBase card)
    {
        if (!card.staffData.position.Equals((int)Staff.Position.Batter))
            return card.staffData.position.Equals((int)Staff.Position.Pitcher);
        return true;
    }

    public static bool IsBatter(StaffBase card)
    {
        return card.staffData.position.Equals((int)Staff.Position.Batter);
    }

    public static bool IsPitcher(StaffBase card)
    {
        return card.staffData.position.Equals((int)Staff.Position.Pitcher);
    }

    public static bool IsRosterStaff(StaffBase card)
    {
        return card.IsIncludeToRoster();
    }

    /// <summary>
    /// The roster test comes first, so a card outside the roster gives false whatever its position.
    /// </summary>
    public static bool IsRosterManager(StaffBase card)
    {
        if (card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Manager);
        return false;
    }

    public static bool IsRosterCoach(StaffBase card)
    {
        // Same Batter-or-Pitcher test as IsCoach, applied only to roster members.
        if (card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Batter) || card.staffData.position.Equals((int)Staff.Position.Pitcher);
        return false;
    }

    public static bool IsRosterBatter(StaffBase card)
    {
        if (card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Batter);
        return false;
    }

    public static bool IsRosterPitcher(StaffBase card)
    {
        if (card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Pitcher);
        return false;
    }

    public static bool IsNonAllRosterStaff(StaffBase card)
    {
        // Exact negation of IsRosterStaff; both use the parameterless IsIncludeToRoster().
        return !card.IsIncludeToRoster();
    }

    public static bool IsNonAllRosterManager(StaffBase card)
    {
        // Cards in the roster give false; otherwise only Manager matches.
        if (!card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Manager);
        return false;
    }

    public static bool IsNonAllRosterCoach(StaffBase card)
    {
        if (!card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Batter) || card.staffData.position.Equals((int)Staff.Position.Pitcher);
        return false;
    }

    public static bool IsNonAllRosterBatter(StaffBase card)
    {
        if (!card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Batter);
        return false;
    }

    public static bool IsNonAllRosterPitcher(StaffBase card)
    {
        if (!card.IsIncludeToRoster())
            return card.staffData.position.Equals((int)Staff.Position.Pitcher);
        return false;
    }

    public static bool IsNonRosterStaff(StaffBase card)
    {
        return true;
    }

    public static bool IsNonRosterManager(StaffBase card)
    {
        return card.staffData.position.Equals((int)Staff.Position.Manager);
    }

    public static bool IsNonRosterCoach(StaffBase card)
    {
        if (!card.staffData.position.Equals((int)Staff.Position.Batter))
            return card.staffData.position.Equals((int)Staff.Position.Pitcher);
        return true;
    }

    public static bool IsNonRosterBatter(StaffBase card)
    {
        return card.staffData.position.Equals((int)Staff.Position.Batter);
    }

    public static bool IsNonRosterPitcher(StaffBase card)
    {
        return card.staffData.position.Equals((int)Staff.Position.Pitcher);
    }
}
