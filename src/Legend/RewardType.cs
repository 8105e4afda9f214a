using UnityEngine;
using LitJson;

namespace Legend
{
	/// <summary>
	/// What a finished legend pays out; the value is sent to the server as a byte.
	/// </summary>
	public enum RewardType
	{
		None = 0,
		Dia,
		Trophy,
		Coin,
	}
}
