using UnityEngine;

namespace Match
{
	public class GameForce
	{
	}
}
