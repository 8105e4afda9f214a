/*
 * Shows the enchant border effect for an enchant table entry. Apply by number looks the entry up
 * and hides everything when none exists; Apply by data hides all effects, then enables those whose
 * GameObject name equals the border prefab name for the configured card size.
 */
using UnityEngine;

namespace Unit
{

	public class EffectPlayerEnchantBorderUI : UIBase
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
			
			// Keeps all border effects hidden until an enchant is applied.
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
			// Hiding first means a null entry leaves every effect off rather than keeping the
			// previous border.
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
					bool isEnable = string.Equals( go.name, GetEffectName( kindType, enchantData ),System.StringComparison.CurrentCulture );
					UIUtil.SetActive(go, isEnable );
				}
			}
		}

		/// <summary>
		/// Large border for BigCard and BackCard, small border for SmallCard.
		/// </summary>
		private string GetEffectName( UnitEnum.CardKind type, PlayerDefineEnchantData enchantData )
		{
			switch( type )
			{
			case UnitEnum.CardKind.BigCard:		{ return enchantData.effectEnchantBorder_L; }
			case UnitEnum.CardKind.SmallCard:	{ return enchantData.effectEnchantBorder_S; }
			case UnitEnum.CardKind.BackCard:	{ return enchantData.effectEnchantBorder_L; }
			}
			return "";
		}
		#endregion
	}
}
