using UnityEngine;

namespace Match
{
	public class HRDerby
	{
	}
}
