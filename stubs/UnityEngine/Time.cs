// Stand-in for the Unity engine: UnityEngine.Time, the frame clock that PlayerLoop.Frame advances.

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Seconds of game time in this frame (the frame's length times timeScale).</summary>
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1f;
		/// <summary>Game time since the start, the sum of every deltaTime.</summary>
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void _advance(float pSeconds)
		{
			unscaledDeltaTime = pSeconds;
			deltaTime = pSeconds * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}
}
