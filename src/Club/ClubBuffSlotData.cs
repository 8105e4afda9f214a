/*
 * Each BuffSlot is one equip slot that counts as equipped while buffID is above zero, with a lock
 * flag and an expiry timer. Equip starts that timer, and UnEquip empties the slot. BuffUserData
 * and BuffShopData both implement IBuff by looking a buff ID up in ClubBuffTBL. The user version
 * adds a count and the shop version adds goods data.
 */
namespace Club
{
	public class BuffSlot
	{	
		public int buffID;			// 버프 ID
		public int buffIdx;			// 장착 몇번 슬롯인지..
		public int equipIdx;		// 장착 진행
		public bool isLock = true;

		public ExpireTimer expireTimer = new ExpireTimer();
	
		public BuffSlot()
		{
			buffID 		 = 0;
			buffIdx 	 = 0;
			equipIdx 	 = 0;
			isLock 		 = true;
			expireTimer = new ExpireTimer();
		}
	
		public BuffSlot(int buffIdx)
		{
			buffID 			= 0;
			this.buffIdx 	= buffIdx;
			equipIdx 		= 0;
			isLock 			= true;
			this.expireTimer = new ExpireTimer();
		}
	
		public bool isEqiup
		{
			// Any ID of zero or below reads as an empty slot.
			get{ return 0 < buffID ? true : false; }
		}
	
		public void SetLock( bool bLock )
		{
			isLock = bLock;		
		}
	
		public void Equip(int idx, int uID, int remainSec)
		{
			equipIdx = idx;
			buffID 	 = uID;

			// The timer is restarted with the remaining seconds on every equip.
			expireTimer.Active( remainSec );
		}
	
		public void UnEquip()
		{
			// Only buffID is cleared here, so equipIdx and the timer keep their last values.
			buffID = 0;
		}
	}
	
	public class BuffUserData : IBuff
	{	
		public int count;
	
		public BuffUserData()
		{
		}
	
		public ClubBuffData data { get; set; }
	
		public BuffType type { get; set; }
		/// <summary>
		/// An ID of 0 returns false and leaves data unchanged. A missing table entry returns false
		/// with data set to null.
		/// </summary>
		public bool SetData(int uID)
		{
			if (0 == uID)
			{
				return false;
			}
	
			data = ClubBuffTBL.GetData(uID);
			if(data == null)
			{
				return false;
			}
			return true;
		}
	
		public void SetType(BuffType type)
		{
			this.type = type;
		}
		
		public void RefreshCount( int _count )
		{
			count = _count;
		}
	}
	
	public class BuffShopData : IBuff
	{	
		public GoodsData goodsData;
	
		public BuffShopData()
		{			
		}
	
		public ClubBuffData data { get; set; }
	
		public BuffType type { get; set; }
	
		public bool SetData(int uID)
		{
			if (0 == uID)
			{
				return false;
			}
			
			// This overwrites any earlier data, so a failed lookup leaves data null.
			data = ClubBuffTBL.GetData(uID);
			if(data == null)
			{
				return false;
			}
			return true;
		}
	
		public void SetType(BuffType type)
		{
			this.type = type;
		}
	}
}
