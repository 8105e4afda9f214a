public static partial class Define
{
	/// <summary>
	/// Names of shared sprites.
	/// </summary>
	public static class Asset
	{
		/// <summary> The mask laid under a nation flag before the flag itself is set. </summary>
		public const string SPRITE_FLAG_LAYERMASK = "flag_layermask";
	}
}
