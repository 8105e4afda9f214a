using UnityEngine;

namespace Match
{
	public class GameStateUI
	{
	}
}
