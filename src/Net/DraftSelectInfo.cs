/*
 * Tracks one draft selection: picked cards collect in obtainCards, cards offered at the current
 * selectCount collect in selectCards, and openItemID with the two counts decides validity and
 * completion.
 */
using System.Collections.Generic;

namespace Net {

	public class DraftSelectInfo {

		public int openItemID;
		public byte selectCount;
		public byte openItemCount;
		public byte selectSlot;
		public List<PlayerBase> selectCards;
		public List<PlayerBase> obtainCards;

		public DraftSelectInfo( int capacity = 5) {
			selectSlot = 0;
			openItemID = 0;
			selectCards = new List<PlayerBase>(capacity);
			obtainCards = new List<PlayerBase>(capacity);
		}

		public bool isValid => (0 < openItemID) && (selectCount <= openItemCount);

		public bool isEnd => (0 < openItemID) && (selectCount == openItemCount);

		public void AddList(bool sel, byte idx, byte slot, PlayerBase _base) {
			if(sel) {
				obtainCards.Add(_base);
			} else if(idx == selectCount) {
				selectCards.Add(_base);
			}
		}
	}
}
