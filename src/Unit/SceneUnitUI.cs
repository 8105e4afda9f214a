using UnityEngine;

namespace Unit
{
	/// <summary>
	/// The parts every scene screen shares: its background texture, of the kind chosen in the
	/// inspector.
	/// </summary>
	public class SceneUnitUI : UIBase
	{
		[SerializeField]
		private UnitSub.MainTexture mainTexture = null;

		/// <summary>
		/// Shows the scene's background.
		/// </summary>
		public void Apply()
		{
			if (mainTexture == null)
				return;
			UIUtil.SetTexture(mainTexture.texture_MainBG, Manage.Utility.GetBGTextrue(mainTexture.enum_Type));
		}
	}
}
