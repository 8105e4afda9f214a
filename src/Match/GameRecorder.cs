using UnityEngine;

namespace Match
{
	public class GameRecorder
	{
	}
}
