// Stand-in for the Unity engine: UnityEngine.Screen and Resolution (the window's size, 1920x1080
// unless the host or the game sets another), Cursor and QualitySettings (kept values).
namespace UnityEngine
{
	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen = true;

		/// <summary>The sizes the display offers, smallest first.</summary>
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[]
				{
					new Resolution { width = 1280, height = 720 },
					new Resolution { width = 1366, height = 768 },
					new Resolution { width = 1600, height = 900 },
					new Resolution { width = 1920, height = 1080 },
				};
			}
		}

		public static void SetResolution(int pWidth, int pHeight, bool pFullScreen)
		{
			width = pWidth;
			height = pHeight;
			fullScreen = pFullScreen;
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}
}
