/// <summary>
/// App-wide names: the prefabs packed for the screens to share.
/// </summary>
public static class AppDefine
{
	public static class PREFAB_PACK_NAME
	{
		/// <summary> The match top title bar (the same prefab the versus and homerun titles load). </summary>
		public const string ui_match_top = "BattleUI_Title";
	}
}
