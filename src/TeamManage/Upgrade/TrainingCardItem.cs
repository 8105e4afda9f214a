using UnityEngine;

namespace TeamManage.Upgrade
{
	/// <summary>
	/// A card of the training player list; the target of the training is marked.
	/// </summary>
	public class TrainingCardItem : Unit.CardItem
	{
		public void ApplyPlayer(PlayerBase player, Card.SelectType type)
		{
			base.ApplyPlayer(player);
			SetSelect(type);
		}
	}
}
