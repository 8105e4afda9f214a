// Stands in for the game's native device-utility plugin (the phone's free disk space, toast
// messages, native log, phone number). Here the free space is that of the drive holding the data
// folder, a toast and the logs go to the engine log, and there is no phone number.
using UnityEngine;

public static class PluginUtilityCYVERA
{
	public static long _GetFreeDiskSize()
	{
		string root = System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(Application.persistentDataPath));
		return new System.IO.DriveInfo(root).AvailableFreeSpace;
	}

	public static void _ShowToastMsg(string msg)	{ Debug.Log("[Toast] " + msg); }
	public static void _Log(string msg)				{ Debug.Log(msg); }
	public static void _LogWarning(string msg)		{ Debug.LogWarning(msg); }
	public static void _LogError(string msg)		{ Debug.LogError(msg); }
	public static string _GetPhoneNumber()			{ return string.Empty; }
}
