/*
 * Club mission states, and the contract for a mission entry that holds its ID, progress, reward
 * flag and state.
 */
using UnityEngine;

namespace Club
{
	public enum MissionState
	{
		/// <summary>
		/// None is -1, so the zero default of MissionState is Reward, not None.
		/// </summary>
		None = -1,
		Reward = 0,
		Doing,
		Complete
	}

	public interface IMission
	{
		int 			uID 	{ get; set; }	// 미션 아이디
		int				condition {get ; set;}	// 진행상황
		byte 			btRecv 	{ get; set; }	// 보상수령 여부
		MissionState	state	{ get; set; }

		bool			isRecv	{ get; }
		bool 			isVaild { get; }

		bool Setting();
		void RefreshState(bool isRecv);
	}
}
