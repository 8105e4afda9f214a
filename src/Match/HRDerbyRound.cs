using UnityEngine;

namespace Match
{
	public class HRDerbyRound
	{
	}
}
