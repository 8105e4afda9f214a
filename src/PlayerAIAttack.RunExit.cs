/*
 * Adds a private, parameterless OnExitrun handler to PlayerAIAttack in the S_OVERRUN region.
 */
using UnityEngine;

public partial class PlayerAIAttack : PlayerAI {

	#region S_OVERRUN

	/// <summary>
	/// Empty body, so a call has no effect.
	/// </summary>
	private void OnExitrun()
	{
		

	}
	#endregion
}
