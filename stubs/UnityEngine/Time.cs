// Stands in for Unity's engine API: Time. EngineLoop advances it by one frame (1/30 s) per step.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public sealed class Time
	{
		static float s_TimeScale = 1f;
		static float s_LevelLoadTime;
		static float s_Realtime;
		static readonly Stopwatch s_FrameWatch = Stopwatch.StartNew();

		public static float time { get; private set; }
		static float s_DeltaTime;
		internal static bool s_InFixedUpdate;

		// Inside FixedUpdate it is the fixed step, as in Unity.
		public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static int frameCount { get; private set; }
		public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		// The simulated clock, plus the real time spent inside the current frame (never going back).
		public static float realtimeSinceStartup
		{
			get
			{
				float now = unscaledTime + (float)s_FrameWatch.Elapsed.TotalSeconds;
				if (now > s_Realtime) s_Realtime = now;
				return s_Realtime;
			}
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			s_DeltaTime = dt * s_TimeScale;
			time += s_DeltaTime;
			s_FrameWatch.Restart();
		}

		internal static void LevelLoaded() { s_LevelLoadTime = time; }

		internal static void Reset()
		{
			time = s_DeltaTime = unscaledTime = unscaledDeltaTime = fixedTime = 0f;
			frameCount = 0;
			s_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			s_LevelLoadTime = 0f;
			s_Realtime = 0f;
			s_FrameWatch.Restart();
		}
	}
}
