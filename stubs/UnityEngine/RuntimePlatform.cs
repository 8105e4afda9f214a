// Stands in for Unity's engine API: RuntimePlatform (the platforms the game tells apart, and the
// one this stand-in runs as).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}
}
