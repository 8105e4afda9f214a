using UnityEngine;

namespace Match
{
	public class GameKeeper
	{
	}
}
