// Stands in for the game's server (not part of the game): the values of the client's
// src/Resources/Table/GameCommonTable.txt (row n holds GameCommonData n in its column n, as the
// client's GameCommonTBL reads it), for the rules that the server keeps as the client does.
namespace GameServer
{
	public static class GameCommon
	{
		public static int Get(GameCommonData data)
		{
			return Season.TableRows("GameCommonTable.txt")[(int)data][(int)data];
		}
	}
}
