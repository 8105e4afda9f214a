using UnityEngine;

namespace PlayerRecruit
{	//경매장 상태
	/// <summary>
	/// Max is the number of auction screens.
	/// </summary>
	public enum AuctionState
	{
		Main		= 0,	//경매장 메인
		Regist,				//개인매매 등록
		Favorite,			//관심선수 리스트 
		Max,
	}
}
