using UnityEngine;

namespace Match
{
	public class HRDerbyPlayerEx
	{
	}
}
