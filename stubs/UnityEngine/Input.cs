// Stand-in for the engine's Input: the host sets the mouse, touches and wheel; button edges last one frame.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static float scrollWheel;
		static bool held, down, up;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetMouseButton(bool pressed)
		{
			if (pressed == held) return;
			held = pressed;
			if (pressed) down = true; else up = true;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scrollWheel : 0f; }

		internal static void EndFrame()
		{
			down = false;
			up = false;
			scrollWheel = 0f;
		}

		internal static void Reset()
		{
			EndFrame();
			held = false;
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1024 by 768 unless the host writes them; Unity reports the actual
		/// screen or window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}
}
