// Stands in for Unity's engine API: SystemLanguage (the languages the game tells apart).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
		Korean = 23,
		Spanish = 34,
		ChineseTraditional = 41,
		Unknown = 42
	}
}
