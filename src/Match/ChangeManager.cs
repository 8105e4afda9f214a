using UnityEngine;

namespace Match
{
	public class ChangeManager
	{
	}
}
