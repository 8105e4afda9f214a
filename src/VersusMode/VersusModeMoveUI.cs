using UnityEngine;
using Versus;

namespace VersusMode
{
	// 리프레쉬 인터페이스
	public interface IRefresh
	{
		/// <summary>
		/// Refresh redraws the data. Adjust is called separately from it.
		/// </summary>
		void Refresh();
		void Adjust();
	}

	/// <summary>
	/// 모드 이동 UI의 타입입니다.
	/// </summary>
	public enum ModeMoveType
	{
		/// <summary>
		/// Action is 0, matching Versus.eModeType.Action.
		/// </summary>
		Action = 0,
		Simul,
		Friendly
	}
}
