using UnityEngine;

namespace Club
{
	public enum AccessType
	{
		Public = 0,
		Private,
		Max,
	}

	public enum ConnectState
	{
		None = 0,
		Create,
		Enter,
	}

	public enum JoinType
	{
		Signup = 0,
		Auto,
		Reject,
		Max,

		/// <summary>
		/// Apply is the menu's name for Signup; Auth (join by a rank's approval) has no menu entry
		/// and is shown as Apply.
		/// </summary>
		Apply = Signup,
		Auth = Max + 1,

		/// <summary>
		/// All is 100, set apart from the counted values, so Max stays 3.
		/// </summary>
		All = 100,
	}
}
