// Stand-in for the platform SDK's social dialogs (support, account). No dialog is shown here: the call
// answers at once with success.
namespace hive
{
	public static class SocialHive
	{
		public delegate void onShowHiveDialog(ResultAPI result);

		public static void showHiveDialog(HiveDialogType type, string param, onShowHiveDialog listener)
		{
			if (listener != null)
				listener(ResultAPI.Success());
		}
	}
}
