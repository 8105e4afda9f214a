using UnityEngine;
using System;

namespace Unit
{
	// BackGround Tyle Type. 추후 리컨버시 해체 예정
	public enum BG_TYPE
	{
		/// <summary>
		/// Starts at 1, so 0 is not a valid background.
		/// </summary>
		BG_1 = 1,
		BG_2,
		BG_3,
	};
}
