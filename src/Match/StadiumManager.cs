using UnityEngine;

namespace Match
{
	public class StadiumManager
	{
	}
}
