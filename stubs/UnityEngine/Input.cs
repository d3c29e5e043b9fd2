// Stand-in for UnityEngine's Input (not the real engine): keys, touches, taps and tilt set by the host (Headless.Engine) for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		internal static Vector2? tap, nextTap;
		internal static HashSet<string> keys = new HashSet<string>(), nextKeys = new HashSet<string>();
		internal static List<Touch> now = new List<Touch>(), next = new List<Touch>();
		internal static float tilt;

		public static bool GetKeyUp(string name) => keys.Contains(name);
		public static int touchCount => now.Count;
		public static Touch[] touches => now.ToArray();
		public static Vector3 acceleration => new Vector3(tilt, 0, 0);

		/// <summary>The host's input for the frame that starts.</summary>
		internal static void Begin()
		{
			(tap, keys, now) = (nextTap, nextKeys, next);
			(nextTap, nextKeys, next) = (null, new HashSet<string>(), new List<Touch>());
		}
		internal static void End() => (tap, keys, now) = (null, new HashSet<string>(), new List<Touch>());
		internal static void Clear()
		{
			End();
			Begin();
			tilt = 0;
		}
	}
}
