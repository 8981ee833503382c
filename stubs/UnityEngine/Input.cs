/*
========================================================================================================
	Stand-in for the game engine (no rendering): keyboard and mouse input, time and screen size.
	The host fills held and axes for each frame; the frame step spends them.
========================================================================================================
*/

using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode {
		Backspace, Return, Space, Plus, Comma, Minus, Period, Alpha0,
		A, D, H, S, W, X, Y,
		KeypadMinus, KeypadPlus, UpArrow, DownArrow, RightArrow, LeftArrow, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F12, LeftShift, Mouse0
	}

	public static class Input {

		// Keys (and mouse buttons) held in this frame, and the axis values of this frame.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> last = new HashSet<KeyCode>();

		public static bool GetKey ( KeyCode key ) => held.Contains( key );
		public static bool GetKeyDown ( KeyCode key ) => held.Contains( key ) && !last.Contains( key );
		public static bool GetKeyUp ( KeyCode key ) => !held.Contains( key ) && last.Contains( key );
		public static bool GetMouseButton ( int button ) => held.Contains( KeyCode.Mouse0 + button );
		public static float GetAxis ( string axisName ) => axes.GetValueOrDefault( axisName );

		// ================================================================================================
		//	This frame's keys become the last frame's; the next frame starts with nothing held
		// ================================================================================================
		internal static void Spend () {
			last.Clear();
			last.UnionWith( held );
			held.Clear();
			axes.Clear();
		}

	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 600, unlike Unity, which gives the actual window size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

}
