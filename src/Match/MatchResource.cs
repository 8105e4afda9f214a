namespace Match
{
	public static class MatchResource
	{
		// Resources paths of the match's sound clips, {0} the file named by the sound table or the team.
		public const string GAME_SOUND_PATH = "Sound/Game/{0}";
		public const string TEAMCHANT_PATH = "Sound/TeamChant/{0}";
	}
}
