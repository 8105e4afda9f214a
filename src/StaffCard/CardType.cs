/*
 * Declares card display types and a selection marker whose None value is zero.
 */
using UnityEngine;

namespace StaffCard 
{
	public enum CardType
	{
		FrontCard,
		BackCard,
		SmallCard,
	}
	
	public enum SelectType
	{
		None	= 0,
		Dest	= 1,
		Src		= 2,
	}
}
