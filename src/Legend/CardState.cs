using UnityEngine;
using LitJson;

namespace Legend
{
	/// <summary>
	/// Card crafting progress. None = 0 is the default for a card that has not been given a state.
	/// </summary>
	public enum CardState
	{
		None = 0,
		
		/// <summary>
		/// Members count up from 1 in declaration order, so a new state must go at the end to keep
		/// stored values meaningful.
		/// </summary>
		Manufacture,		// 제작가능
		Complete,			// 제작완료
		FinalComplete,		// 완전 제작 완료
	}
}
