/*
 * Lists the steps of a player change, and declares a refresh hook for sub-UIs.
 */
using UnityEngine;

namespace MatchPlayerChange
{
	public enum ChangingStep
	{
		None,
		MainSelect,
		SubSelect,
		Changeable,
	}
	
	public interface ISubUI 
	{
		void Refresh();
	}
}
