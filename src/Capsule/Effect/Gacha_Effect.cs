using UnityEngine;

namespace Capsule.Effect
{
	/// <summary>
	/// The light the machine gives off as it starts; the best grades add a critical flash.
	/// </summary>
	public class Gacha_Effect : Garlania.Object.AnimationObject
	{
		GameObject criticalEff;

		public Gacha_Effect(GameObject root) : base(root, false)
		{
			criticalEff = GameObjectUtil.FindChildByName(root, "CriticalEff");
		}

		/// <summary>
		/// The three best grades (below 3) flash, as their result shines.
		/// </summary>
		public void SetCritical(byte type)
		{
			UIUtil.SetActive(criticalEff, type < 3);
		}
	}
}
