/*
 * Shows the card background effects whose GameObject name matches the effect prefab name that the
 * kind table gives for this component's card size. Apply by kind number looks up the table row and
 * hides everything when none exists.
 */
using UnityEngine;

namespace Unit
{
	public class EffectPlayerCardBGUI : UIBase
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
			
			// All effects start hidden until Apply picks one.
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
		public void Apply( int cardKind )
		{
			PlayerDefineKindData kindData	= PlayerDefineKindTBL.GetKindData( cardKind );
			if( kindData != null )
			{
				Apply( kindData );
			}
			else
			{
				Reset();
			}
		}

		/// <summary>
		/// The loop sets every object's active state explicitly, so no Reset is needed first;
		/// SetActive(true) keeps this component itself visible.
		/// </summary>
		public void Apply( PlayerDefineKindData kindData )
		{
			if( goEffects != null )
			{
				SetActive( true );

				GameObject[] tempGOList = goEffects;
				for( int i = 0; i < tempGOList.Length; i++ )
				{
					GameObject go = tempGOList[i];
					bool isEnable = string.Equals( go.name, GetEffectName( kindType, kindData ),System.StringComparison.CurrentCulture );
					UIUtil.SetActive(go, isEnable );
				}
			}
		}

		/// <summary>
		/// BackCard reuses the big-card prefab name; kinds not listed yield an empty name.
		/// </summary>
		private string GetEffectName( UnitEnum.CardKind type, PlayerDefineKindData kindData )
		{
			switch( type )
			{
			case UnitEnum.CardKind.BigCard:		{ return kindData.frontEffectPrefab; }
			case UnitEnum.CardKind.SmallCard:	{ return kindData.smallEffectPrefab; }
			case UnitEnum.CardKind.BackCard:	{ return kindData.frontEffectPrefab; }
			}
			return "";
		}
		#endregion
	}
}
