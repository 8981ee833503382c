/*
========================================================================================================
	Stand-in for the game engine (no rendering): the immediate-mode GUI. Each control records what
	it drew in this frame for the host to print; a click that the host sets answers the first
	control under it.
========================================================================================================
*/

using System.Collections.Generic;

namespace UnityEngine {

	public struct Rect {
		public float x, y, width, height;

		public Rect ( float x, float y, float width, float height ) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI {

		// What one control drew: its kind ("label", "slider" or "toggle"), rect, text and value.
		public record Drawn ( string control, Rect rect, string text, float value );

		public static readonly List<Drawn> drawn = new List<Drawn>();
		// A click in this frame, in GUI coordinates; spent by the control that it hits.
		public static (float x, float y)? click;

		public static void Label ( Rect position, string text ) {
			drawn.Add( new Drawn( "label", position, text, 0 ) );
		}

		// A click sets the value that lies at its x across the rect.
		public static float HorizontalSlider ( Rect position, float value, float leftValue, float rightValue ) {
			if ( Hit( position, out float x ) )
				value = leftValue + ( rightValue - leftValue ) * ( x - position.x ) / position.width;
			drawn.Add( new Drawn( "slider", position, "", value ) );
			return value;
		}

		public static bool Toggle ( Rect position, bool value, string text ) {
			if ( Hit( position, out _ ) )
				value = !value;
			drawn.Add( new Drawn( "toggle", position, text, value ? 1 : 0 ) );
			return value;
		}

		static bool Hit ( Rect r, out float clickX ) {
			clickX = click?.x ?? 0;
			bool hit = click is (float x, float y) && x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
			if ( hit )
				click = null;
			return hit;
		}

	}

}
