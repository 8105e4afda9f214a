// Stand-in for the platform SDK's HIVEUnityPlugin: the native plug-in set-up. There is no native side
// here, so starting it does nothing.
namespace hive
{
	public static class HIVEUnityPlugin
	{
		public static void InitPlugin()
		{
		}
	}
}
