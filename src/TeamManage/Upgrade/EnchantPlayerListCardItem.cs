/*
 * Enchant card that also shows the player's price with thousands separators and resets the stored
 * price on Clear.
 */
using UnityEngine;

namespace TeamManage.Upgrade
{
	public class EnchantPlayerListCardItem : EnchantCardItem
	{
		[SerializeField] private UILabel	label_Price;
		private long price { get; set; }

		public void ApplyPlayer( PlayerBase player, Card.SelectType type )
		{
			base.ApplyPlayer( player );
			SetSelect( type );

			price = player.price;
			label_Price.text = price.ToString( "N0" );
		}

		public override void Clear ()
		{
			price = 0;
			base.Clear();
		}
	}
}
