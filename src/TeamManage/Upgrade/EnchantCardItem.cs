/*
 * Adds an extra success-rate line to upgrade cards. Initialize sets its title and hides it.
 * Set_AdditionalRate fills the value from the enchant table and shows the line only for an equal
 * player.
 */
using UnityEngine;

namespace TeamManage.Upgrade
{
	public class EnchantCardItem : Unit.CardItem
	{
		[SerializeField] protected GameObject go_AdditionalRate;
		[SerializeField] protected UILabel	label_AdditionalRate;
		[SerializeField] protected UILabel	label_AdditionalRateValue;

		public void Initialize()
		{
			UIUtil.SetLabel( label_AdditionalRate, 925547/*추가 성공확률*/ );
			UIUtil.SetActive( go_AdditionalRate, false );
		}

		/// <summary>
		/// If the table has no row for playerEnchant, the value label keeps its previous text, but
		/// visibility still follows isEqualPlayer.
		/// </summary>
		public void Set_AdditionalRate( bool isEqualPlayer, byte playerEnchant )
		{
			EnchantEqualPlayerData data = null;
			ManageEnchantEqualPlayerTBL.TryGetValue( playerEnchant, out data );
			if( null != data )
			{
				UIUtil.SetLabel( label_AdditionalRateValue, string.Format( LocalizeTotal.GetSecond( 0 )+"%", data.Get_AdditionalRate(0).ToString() ) );
			}
			UIUtil.SetActive( go_AdditionalRate, isEqualPlayer );
		}
	}
}
