/// <summary>
/// Where the match screens' prefabs lie under Resources: GamePlaySceneUI loads its panels from
/// these folders and GameUISetting the emoticon textures.
/// </summary>
public static class UISetting
{
	public static class DIR
	{
		public const string MATCH_UI_GAME_PLAY	= "UI/Match/GamePlay/";
		public const string MATCH_UI_CONTROLERS	= "UI/Match/Controlers/";
	}

	public static class PATHS
	{
		// {0}: the emoticon's name.
		public const string MATCH_EMOTICON_TEXTURE	= "UI/Match/Emoticon/{0}";
	}
}
