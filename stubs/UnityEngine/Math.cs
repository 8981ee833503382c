/*
========================================================================================================
	Stand-in for the game engine (no rendering): vectors and float maths.
========================================================================================================
*/

namespace UnityEngine {

	// Fields only, so that a script can fill a Vector3 field by field.
	public struct Vector3 {
		public float x, y, z;

		public Vector3 ( float x, float y, float z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Mathf {
		public const float PI = System.MathF.PI;
		public static float Sin ( float f ) => System.MathF.Sin( f );
		public static float Cos ( float f ) => System.MathF.Cos( f );
		public static float Abs ( float f ) => System.MathF.Abs( f );
	}

}
