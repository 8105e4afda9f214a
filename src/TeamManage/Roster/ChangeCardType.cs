/*
 * Marks a card in a change as None, Dest or Src.
 */
using UnityEngine;

namespace TeamManage.Roster {
	public enum ChangeCardType
	{
		None = 0,
		Dest,
		Src,
	}
}
