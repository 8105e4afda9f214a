using UnityEngine;

namespace Season
{
	/// <summary>
	/// 경기별 MVP 선수 선정 기준
	/// </summary>
	public enum GameMvpPointType
	{
		/// <summary>
		/// Criteria for picking the game MVP. Members that start with a digit use a leading
		/// underscore because identifiers cannot begin with a digit.
		/// </summary>
		None	= 0,
		Win,
		Save,
		Hold,
		Out,
		SO,
		Hit,
		_2B,
		_3B,
		HR,
		RBI,
		SB,
		Max
	}
}
