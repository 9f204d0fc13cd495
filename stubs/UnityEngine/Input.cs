// Stand-in for the Unity engine: Input, Touch, KeyCode, Screen and Time (values set by the host).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition) { this.phase = phase; this.position = position; this.deltaPosition = deltaPosition; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public enum KeyCode { None = 0, K = 107, S = 115, W = 119 }

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3];

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button >= 0 && button < buttons.Length && buttons[button]; }

		/// <summary>
		/// Touches keep the values set here across frames until the next SetTouches; in Unity they
		/// change each frame.
		/// </summary>
		public static void SetTouches(params Touch[] t) { touches = t ?? new Touch[0]; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetKeyDown(KeyCode key) { keysDown.Add(key); }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }

		internal static void EndFrame() { keysDown.Clear(); }
		internal static void Reset()
		{
			touches = new Touch[0];
			axes.Clear(); keysDown.Clear();
			for (int i = 0; i < buttons.Length; i++) buttons[i] = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Time
	{
		internal static double timeD, realD;
		static float scale = 1f;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float time { get { return (float)timeD; } }
		public static float realtimeSinceStartup { get { return (float)realD; } }

		internal static void Advance(float dt)
		{
			deltaTime = dt * scale;
			// No smoothing: smoothDeltaTime equals deltaTime, unlike Unity.
			smoothDeltaTime = deltaTime;
			timeD += deltaTime;
			// realtimeSinceStartup grows by the unscaled frame step, not by wall-clock time as in
			// Unity.
			realD += dt;
		}
		internal static void Reset() { timeD = realD = 0; scale = 1f; deltaTime = smoothDeltaTime = 0f; }
	}
}
