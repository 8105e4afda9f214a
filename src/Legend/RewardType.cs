using UnityEngine;
using LitJson;

namespace Legend
{
	/// <summary>
	/// Only Dia is defined beyond None, so any other reward kind has no member here.
	/// </summary>
	public enum RewardType
	{
		None = 0,
		Dia
	}
}
