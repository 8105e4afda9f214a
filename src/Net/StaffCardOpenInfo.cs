/*
 * Collects the staff cards obtained from opening one item, and counts as valid once at least one
 * card has been added.
 */
using System.Collections.Generic;

namespace Net {

    public class StaffCardOpenInfo {

        public int openItemID;
        public List<StaffBase> obtainCards;

        public StaffCardOpenInfo(int capacity = 2) {
            openItemID = 0;
            obtainCards = new List<StaffBase>(capacity);
        }
        public bool isValid => 0 < obtainCards.Count;
    }
}
