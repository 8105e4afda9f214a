using UnityEngine;

namespace Match
{
	public class EffectManager
	{
	}
}
