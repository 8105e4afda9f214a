/*
 * Club buff kinds, and the contract a buff object meets: it sets its data from an ID and takes a
 * kind.
 */
using UnityEngine;

namespace Club
{
	public enum BuffType
	{
		Use = 0,
		Wait,
		Shop,
	}

	public interface IBuff
	{
		ClubBuffData	data { get; set; }
		BuffType		type { get; set; }

		bool SetData(int uID);
		void SetType(BuffType type);
	}
}
