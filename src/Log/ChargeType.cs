/*
 * Kinds of charge, with None at zero and four named charges after it.
 */
using UnityEngine;

namespace Log
{
	public enum ChargeType
	{
		None	= 0,
		CashToDia,
		Monthly,
		Directly,
		DiaToGold,
	}
}
