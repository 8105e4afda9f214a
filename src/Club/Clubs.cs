/*
 * Keeps ClubBase objects in a private list, with index and clubKey lookups, removal by key,
 * sorting by a passed comparison and filtering through Manage.Utility.Filter. Destroy clears the
 * list and sets it to null, so length and isValid then report an empty collection.
 */
using System;
using System.Collections.Generic;
namespace Club
{
    public class Clubs
    {
        private System.Collections.Generic.List<ClubBase> lstClubs;

        public Clubs(int capacity = 0)
        {
            this.lstClubs = new System.Collections.Generic.List<ClubBase>(capacity);
        }


        public ClubBase this[int i]
        {
            get
            {
                // Returns null rather than throwing when i is at or beyond the count.
                return (i < this.length) ?
                    this.lstClubs[i] : null;
            }
        }

        public int length
        {
            get
            {
                return (null != this.lstClubs) ?
                    this.lstClubs.Count : 0;
            }
        }
        public bool isValid
        {
            get
            {
                return 0 < this.length;
            }
        }

        public void Destroy()
        {
            this.Clear();
            this.lstClubs = null;
        }

        public void Add(ClubBase user)
        {
            this.lstClubs.Add(user);
        }
        /// <summary>
        /// Linear scan from index 0 that returns the first match, or null when no entry has the key
        /// or the list was destroyed.
        /// </summary>
        public ClubBase Find(int clubKey)
        {
            for (int i = 0; i < this.length; ++i) {
                if (this.lstClubs[i].clubKey == clubKey) {
                    return this.lstClubs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Removing by key goes through Find, so with duplicate keys each call takes out only the
        /// earliest entry.
        /// </summary>
        public void Remove(int clubKey)
        {
            ClubBase club = this.Find(clubKey);
            if (null != club) {
                this.lstClubs.Remove(club);
            }
        }

        public void Clear()
        {
            this.lstClubs.Clear();
        }

        public void Sort(System.Comparison<ClubBase> comparison)
        {
            this.lstClubs.Sort(comparison);
        }

        public System.Collections.Generic.List<ClubBase> Filter(Manage.Filtering<ClubBase> filtering)
        {
            return Manage.Utility.Filter(this.lstClubs, filtering);
        }
    }

}
