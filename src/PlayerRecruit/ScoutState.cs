using UnityEngine;

namespace PlayerRecruit
{	//스카우트 상태타입
	/// <summary>
	/// Send is 0, so the default scout screen is dispatch.
	/// </summary>
	public enum ScoutState
	{
		Send		= 0,	//스카우트 파견
		Report,				//리포트
	}
}
