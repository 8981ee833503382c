/*
========================================================================================================
	Stand-in for the game engine (no rendering): the scene and the frame step that the engine runs.
	The host builds the scene, sets each frame's input, calls Frame and reads GUI.drawn.
========================================================================================================
*/

using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		public static readonly List<GameObject> scene = new List<GameObject>();

		// ================================================================================================
		//	Empties the scene and starts time and input afresh
		// ================================================================================================
		public static void Reset () {
			scene.Clear();
			GUI.drawn.Clear();
			GUI.click = null;
			Input.held.Clear();
			Input.Spend();
			Time.time = 0;
		}

		// ================================================================================================
		//	One frame: Start once on each script, then Update on each, then OnGUI on each
		// ================================================================================================
		public static void Frame () {
			List<MonoBehaviour> scripts = scene.SelectMany( o => o.components ).OfType<MonoBehaviour>().ToList();
			foreach ( MonoBehaviour script in scripts.Where( s => !s.started ) ) {
				script.started = true;
				Call( script, "Start" );
			}
			foreach ( MonoBehaviour script in scripts )
				Call( script, "Update" );
			GUI.drawn.Clear();
			foreach ( MonoBehaviour script in scripts )
				Call( script, "OnGUI" );
			// Time moves a fixed 0.1 seconds a frame, unlike Unity, where it follows real elapsed
			// time.
			Time.time += 0.1f;
			GUI.click = null;
			Input.Spend();
		}

		// The scripts' methods are private and optional, so they are found by name.
		static void Call ( MonoBehaviour script, string method ) {
			script.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )?.Invoke( script, null );
		}

	}

}
