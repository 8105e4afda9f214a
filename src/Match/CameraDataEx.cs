using UnityEngine;

namespace Match
{
	public class CameraDataEx
	{
	}
}
