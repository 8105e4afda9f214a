using System.Collections.Generic;

namespace Garlania.Wrapper
{
	/// <summary>
	/// The device's local notices for the shop: a free goods that asks for notice is announced when
	/// its timer runs out (it can be taken again then). The notices go through HiveManager.
	/// </summary>
	public class LocalPush
	{
		private HashSet<int> goodsIDs = new HashSet<int>();

		/// <summary>
		/// Schedules the goods' notice again for its time left, or drops it when there is none to give.
		/// </summary>
		public void SendGoods(GoodsData goods)
		{
			if (goods == null)
				return;

			if (goods.isNotice && goods.IsFree() && 0d < goods.expireTimer.totalSeconds)
			{
				goodsIDs.Add(goods.goodsID);
				HiveManager.RegistLocalPush(goods.goodsID, goods.tagTitle, goods.tagText, (int)goods.expireTimer.totalSeconds);
			}
			else if (goodsIDs.Remove(goods.goodsID))
			{
				HiveManager.UnRegistLocalPush(goods.goodsID);
			}
		}

		public void DeleteAll()
		{
			foreach (int id in goodsIDs)
			{
				HiveManager.UnRegistLocalPush(id);
			}
			goodsIDs.Clear();
		}
	}
}
