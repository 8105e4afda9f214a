using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A list slot holding one player card: the card is made from its prefab under the card root
	/// on Awake, and the slot passes the player, selection and taps on to it.
	/// </summary>
	public class CardItem : UIBase
	{
		[SerializeField] protected Transform cardRoot;
		[SerializeField] protected CardUI prefab_Card;

		protected CardUI card { get; set; }

		/// <summary>
		/// The unique id of the player shown (0 when empty).
		/// </summary>
		public int uniqueID { get { return card != null ? card.uniqueID : 0; } }

		protected virtual void Awake()
		{
			AttatchCardItem();
		}

		/// <summary>
		/// Makes the card from its prefab under the card root.
		/// </summary>
		protected virtual void AttatchCardItem()
		{
			if (card != null || prefab_Card == null)
				return;
			GameObject root = cardRoot != null ? cardRoot.gameObject : gameObject;
			card = UIUtil.GetPrefab<CardUI>(root, prefab_Card);
		}

		public virtual void ApplyPlayer(PlayerBase player)
		{
			if (card != null)
				card.Apply(player);
		}

		public void SetSelect(Card.SelectType type)
		{
			if (card != null)
				card.SetSelected(type != Card.SelectType.None, type);
		}

		public void SetOnClickUID(CardUI.dgOnClickCard onClickUID)
		{
			if (card != null)
				card.onClickUID = onClickUID;
		}

		/// <summary>
		/// A long press on the card calls onLongPress with the player's unique id.
		/// </summary>
		public void SetOnLongPress(CardUI.dgOnClickCard onLongPress)
		{
			if (card != null)
				card.onPressEvent = onLongPress;
		}

		public override void Clear()
		{
			if (card != null)
				card.Apply((PlayerBase)null);
			base.Clear();
		}
	}
}
