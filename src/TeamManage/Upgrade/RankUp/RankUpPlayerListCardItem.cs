/*
 * A player list card that adds the player's price to the base card display, caching it so Clear
 * can reset it to 0.
 */
using UnityEngine;

namespace TeamManage.Upgrade.RankUp
{
	public class RankUpPlayerListCardItem : Unit.CardItem
	{
		private long price { get; set; }
		[SerializeField] private UILabel label_Price;
		//----------------------------------------------------------------------
		// Public Method
		//----------------------------------------------------------------------
		public void ApplyPlayer(PlayerBase player)
		{
			base.ApplyPlayer(player);
			{
				price = player.price;
            }
			// "#,0" adds group separators and drops decimals, so a price of 1234567 shows as
			// "1,234,567".
			this.label_Price.text = price.ToString("#,0");
        }
		public override void Clear()
		{
			this.price = 0;
			base.Clear();
		}

        //----------------------------------------------------------------------
        // Private Method
        //----------------------------------------------------------------------
    }
}
