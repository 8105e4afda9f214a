// Stands in for Unity's engine API: Input and KeyCode. There is no keyboard or touch screen here:
// no key is ever pressed. The mouse (the stand-in for a touch) is pressed, moved and let go at a
// screen point by the player's typed commands (Press, Move, Release); it reads as down from the
// frame after the press.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97,
		LeftControl = 306
	}

	public static class Input
	{
		static bool s_MouseDown;
		static int s_DownFrame = -1;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && Time.frameCount == s_DownFrame; }
		public static float GetAxis(string axisName) { return 0f; }

		/// <summary>The mouse goes down at the screen point (x right, y up, in pixels) from the next frame on.</summary>
		public static void Press(Vector2 point)
		{
			mousePosition = point;
			s_MouseDown = true;
			s_DownFrame = Time.frameCount + 1;
		}

		public static void Move(Vector2 point) { mousePosition = point; }

		public static void Release() { s_MouseDown = false; }
	}
}
