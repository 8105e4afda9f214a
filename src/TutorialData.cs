/// <summary>
/// Keys under which the tutorials keep their progress in PlayerPrefs.
/// </summary>
public static class TutorialData
{
	/// <summary> The page of the pitching guide last shown. </summary>
	public const string KEY_PITCHINGGUIDE = "TutorialPitchingGuide";
}
