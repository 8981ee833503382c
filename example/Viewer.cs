/*
========================================================================================================
	Viewer

	The start: plays the engine's part for the scripts in src/. It builds the scene, then reads one
	line of standard input a frame (the keys held in it), runs the frame and prints what it drew.
========================================================================================================
*/

using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Viewer {

	static readonly string[] defaultModels = { "Knight:idle,walk,attack", "Archer:aim,shoot,run", "Wolf:sit,trot,howl" };

	static void Main ( string[] args ) {
		Build( args );
		string line;
		// One frame per input line; the loop ends when standard input ends, and frames are counted
		// from 1.
		for ( int frame = 1; ( line = Console.ReadLine() ) != null; frame++ ) {
			Step( line );
			Console.Write( "-- frame " + frame + "\n" + Describe() );
		}
	}

	// ================================================================================================
	//	Builds a fresh scene: the models (Name:clip,clip,...) below a root carrying AnimateTest and
	//	DisplayHelp, and a camera carrying MoveCamera
	// ================================================================================================
	public static void Build ( string[] models ) {
		Engine.Reset();
		GameObject root = new GameObject( "Models" );
		root.AddComponent<AnimateTest>();
		root.AddComponent<DisplayHelp>();
		if ( models.Length == 0 )
			models = defaultModels;
		for ( int i = 0; i < models.Length; i++ ) {
			// A spec with no colon gives a model without clips, and empty clip names are dropped,
			// so "Rock" and "A:x,,y" both work.
			string[] spec = models[i].Split( ':' );
			GameObject model = new GameObject( spec[0] );
			model.transform.parent = root.transform;
			// Models sit one unit apart along x by their index, e.g. the third at (2, 0, 0).
			model.transform.position = new Vector3( i, 0, 0 );
			Animation animation = model.AddComponent<Animation>();
			foreach ( string clip in spec.Length > 1 ? spec[1].Split( ',', StringSplitOptions.RemoveEmptyEntries ) : new string[0] )
				animation.AddClip( new AnimationClip { name = clip }, clip );
			// Blank mesh parts: one skinned, one plain mesh with its renderer.
			Part( model, " Skin" ).AddComponent<SkinnedMeshRenderer>();
			GameObject mesh = Part( model, " Mesh" );
			mesh.AddComponent<MeshFilter>();
			mesh.AddComponent<Renderer>();
		}
		GameObject camera = new GameObject( "Main Camera" );
		camera.AddComponent<Camera>();
		camera.AddComponent<MoveCamera>();
	}

	static GameObject Part ( GameObject model, string suffix ) {
		GameObject part = new GameObject( model.name + suffix );
		part.transform.parent = model.transform;
		return part;
	}

	// ================================================================================================
	//	Runs one frame with the input of one line: key names, MouseX:n, MouseY:n, Wheel:n, Click:x,y
	// ================================================================================================
	public static void Step ( string line ) {
		foreach ( string word in line.Split( ' ', StringSplitOptions.RemoveEmptyEntries ) ) {
			// MouseX, MouseY, Wheel and Click need a value after the colon, and Click needs it as
			// x,y.
			string[] form = word.Split( ':' );
			if ( form[0] == "MouseX" )
				Input.axes["Mouse X"] = Number( form[1] );
			else if ( form[0] == "MouseY" )
				Input.axes["Mouse Y"] = Number( form[1] );
			else if ( form[0] == "Wheel" )
				Input.axes["Mouse ScrollWheel"] = Number( form[1] );
			else if ( form[0] == "Click" ) {
				string[] at = form[1].Split( ',' );
				GUI.click = ( Number( at[0] ), Number( at[1] ) );
			}
			else if ( Enum.TryParse( word, true, out KeyCode key ) )
				Input.held.Add( key );
			else
				Console.Error.WriteLine( "unknown key: " + word );
		}
		// Runs after the input is set; Frame then spends it, so keys and axes last one frame.
		Engine.Frame();
	}

	// ================================================================================================
	//	What the last frame drew, the shown models and the camera
	// ================================================================================================
	public static string Describe () {
		StringBuilder text = new StringBuilder();
		foreach ( GUI.Drawn d in GUI.drawn ) {
			string shown = d.control == "label" ? d.text.TrimEnd( '\n' ).Replace( "\n", "\n    " )
				: d.control == "slider" ? Number( d.value ) : ( d.value == 1 ? "on " : "off " ) + d.text;
			text.Append( d.control + " at " + Number( d.rect.x ) + "," + Number( d.rect.y ) + ": " + shown + "\n" );
		}
		// Only active objects with an Animation are listed, so hidden models and the camera are
		// left out.
		foreach ( GameObject model in Engine.scene.Where( o => o.animation != null && o.active ) ) {
			AnimationState playing = model.animation.Cast<AnimationState>().FirstOrDefault( s => s.enabled );
			text.Append( "model " + model.name + " at " + Point( model.transform.position ) + " plays " + ( playing?.name ?? "nothing" ) + "\n" );
		}
		// The camera orbits the vertical axis: the point it looks at is where its line of sight meets it.
		Transform eye = Camera.main.transform;
		Vector3 p = eye.position, f = eye.forward;
		// t brings the sight line to x = z = 0: from (0, 0.87, -4.92) facing the origin, t is
		// about 5 and the point is (0, 0, 0). Facing straight up or down, the divisor is zero.
		float t = -( p.x * f.x + p.z * f.z ) / ( f.x * f.x + f.z * f.z );
		text.Append( "camera at " + Point( p ) + " looks at " + Point( new Vector3( p.x + t * f.x, p.y + t * f.y, p.z + t * f.z ) ) + "\n" );
		return text.ToString();
	}

	static float Number ( string s ) => float.Parse( s, CultureInfo.InvariantCulture );
	/// <summary>
	/// Rounds to two places; adding 0 turns -0 into 0, so -0.001 prints "0" and 4.5 prints "4.5".
	/// </summary>
	static string Number ( float f ) => ( Math.Round( f, 2 ) + 0 ).ToString( "0.##", CultureInfo.InvariantCulture );
	static string Point ( Vector3 v ) => "(" + Number( v.x ) + ", " + Number( v.y ) + ", " + Number( v.z ) + ")";

}
