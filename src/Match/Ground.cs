using UnityEngine;

namespace Match
{
	/// <summary>
	/// Declares no members; Judge finds floor height by raycasting the Floor layer instead.
	/// </summary>
	public class Ground  
	{


	}
}//namespace Match
