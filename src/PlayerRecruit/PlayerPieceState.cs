using UnityEngine;

namespace PlayerRecruit
{
	/// <summary>
	/// Main is the only state, with value 0.
	/// </summary>
	public enum PlayerPieceState
	{
		Main		= 0,	//메인상태(경매등록,착수처리에 걸리지 않은 상태)
	}	
}
