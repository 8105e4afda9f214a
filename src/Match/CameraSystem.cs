namespace Match
{
	/// <summary>
	/// The match camera's notifications to the screens, as game interface keys.
	/// </summary>
	public static class CameraSystem
	{
		public static class Command
		{
			/// <summary> The camera switched to another clip camera: screen positions moved. </summary>
			public const string CHANGE_CLIPCAM = "OnChangeClipCam";
		}
	}
}
