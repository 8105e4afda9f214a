/*
 * Shows the enchant mark icon effect for an enchant table entry. It follows the same flow as the
 * border effect: look up by number, hide all, then enable the children named after the icon prefab
 * chosen for the card size in kindType.
 */
using UnityEngine;

namespace Unit
{

	public class EffectPlayerEnchantMarkUI : UIBase
	{
		#region SerializeField 변수
		// 이펙트 종류
		[SerializeField]
		private UnitEnum.CardKind				kindType; 

		// 리소스 설정
		[SerializeField]
		private GameObject[]					goEffects;
		#endregion

		#region init
		public override void Init()
		{
			base.Init();
	
			Reset();
		}

		public void Reset()
		{
			if( goEffects != null )
			{
				GameObject[] tempGOList = goEffects;
				for( int i = 0; i < tempGOList.Length; i++ )
				{
					GameObject go = tempGOList[i];
					UIUtil.SetActive(go, false );
				}
			}
		}
		#endregion

		#region 세팅
		public void Apply( int enchantNo )
		{
			PlayerDefineEnchantData enchantData = PlayerDefineEnchantTBL.GetData( enchantNo );
			if( enchantData != null )
			{
				Apply( enchantData );
			}
			else
			{
				Reset();
			}
		}

		public void Apply( PlayerDefineEnchantData enchantData )
		{
			// Clearing first lets a null entry end with no mark shown instead of the old one.
			Reset();

			if( enchantData == null )
			{
				return;
			}

			if( goEffects != null )
			{
				SetActive( true );

				GameObject[] tempGOList = goEffects;
				for( int i = 0; i < tempGOList.Length; i++ )
				{
					GameObject go = tempGOList[i];
					// The name match is an exact, case-sensitive comparison under the current
					// culture, so a child must be named exactly as the table's icon entry.
					bool isEnable = string.Equals( go.name, GetEffectName( kindType, enchantData ),System.StringComparison.CurrentCulture );

					UIUtil.SetActive(go, isEnable );
				}
			}
		}

		/// <summary>
		/// BackCard shares the large icon with BigCard.
		/// </summary>
		private string GetEffectName( UnitEnum.CardKind type, PlayerDefineEnchantData enchantData )
		{
			switch( type )
			{
			case UnitEnum.CardKind.BigCard:		{ return enchantData.effectEnchantIcon_L; }
			case UnitEnum.CardKind.SmallCard:	{ return enchantData.effectEnchantIcon_S; }
			case UnitEnum.CardKind.BackCard:	{ return enchantData.effectEnchantIcon_L; }
			}
			return "";
		}
		#endregion
	}
}
