/*
========================================================================================================
	Tests of the viewer's jobs, each on a fresh scene built by the example and run frame by frame
	through the engine stand-in, with keys and clicks given as a user gives them.
========================================================================================================
*/

using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the viewer scripts end to end. The constructor builds each test's scene, and Run feeds
/// input lines through Viewer.Step, one frame per line, then reads back Describe's text or the
/// labels left in GUI.drawn. Input.Spend empties the held keys after every frame, so a key stays
/// down only across consecutive lines that name it, and an empty line releases it; this is why
/// presses are separated by "". The readout helpers find each camera value as the label drawn right
/// after its name label.
/// </summary>
public class ViewerTests {

	// Each test builds the three default models: Knight (idle, walk, attack), Archer (aim, shoot,
	// run), Wolf (sit, trot, howl).
	public ViewerTests () {
		// xUnit makes a new instance for each test, and Build calls Engine.Reset, so no scene,
		// input or time carries over between tests.
		Viewer.Build( new string[0] );
	}

	/// <summary>
	/// Each line is one frame; only the last frame's description is returned.
	/// </summary>
	static string Run ( params string[] lines ) {
		foreach ( string line in lines )
			Viewer.Step( line );
		return Viewer.Describe();
	}

	/// <summary>
	/// Single throws unless exactly one active model with an Animation is listed, so this also
	/// asserts that only one model is shown.
	/// </summary>
	static string Shown ( string frame ) => frame.Split( '\n' ).Single( l => l.StartsWith( "model " ) );
	/// <summary>
	/// Frame clears GUI.drawn before OnGUI, so these are the last frame's labels only.
	/// </summary>
	static string[] Labels () => GUI.drawn.Where( d => d.control == "label" ).Select( d => d.text ).ToArray();
	static string Readout ( string name ) {
		string[] labels = Labels();
		// If the name is missing, IndexOf gives -1 and the first label is returned.
		return labels[Array.IndexOf( labels, name ) + 1];
	}
	static string Readouts () => string.Join( " ", new[] { "X Rotation", "Y Rotation", "Distance", "Target Y" }.Select( Readout ) );
	/// <summary>
	/// Names include the parts, such as "Knight Skin", and First throws when nothing matches.
	/// </summary>
	static GameObject Find ( string name ) => Engine.scene.First( o => o.name == name );
	static bool HelpShown () => Labels().Any( l => l.StartsWith( "Return" ) );

	// ================================================================================================
	//	AnimateTest
	// ================================================================================================
	[Fact]
	public void StartShowsTheFirstModelPlayingItsFirstClip () {
		// The first frame runs Start on every script before Update and OnGUI.
		Assert.Equal( "model Knight at (0, 0, 0) plays idle", Shown( Run( "" ) ) );
		Assert.Equal( new[] { "Model", "[1/3]", "Knight", "Animation", "[1/3]", "idle" }, Labels().Take( 6 ) );
		Assert.False( Find( "Archer" ).active );
		Assert.Equal( new Vector3( 1000, 1000, 1000 ), Find( "Wolf" ).transform.position );
	}

	[Fact]
	public void ReturnAndShiftReturnCycleTheModelsWithWrap () {
		Assert.Equal( "model Archer at (1, 0, 0) plays aim", Shown( Run( "", "Return" ) ) );
		Assert.Contains( "[2/3]", Labels() );
		Assert.All( Find( "Archer" ).animation.Cast<AnimationState>(), s => Assert.Equal( WrapMode.Loop, s.wrapMode ) );
		Assert.Equal( "model Wolf at (2, 0, 0) plays sit", Shown( Run( "", "Return" ) ) );
		Assert.Equal( "model Knight at (0, 0, 0) plays idle", Shown( Run( "", "Return" ) ) );
		Assert.Equal( "model Wolf at (2, 0, 0) plays sit", Shown( Run( "", "LeftShift Return" ) ) );
	}

	[Fact]
	public void TheModelSliderPicksAModelShownOnTheNextFrame () {
		// The click's frame still describes Knight, because the slider's choice takes effect on
		// the next frame.
		Assert.Equal( "model Knight at (0, 0, 0) plays idle", Shown( Run( "", "Click:230,23" ) ) );
		Assert.Equal( "model Wolf at (2, 0, 0) plays sit", Shown( Run( "" ) ) );
	}

	[Fact]
	public void SpaceAndShiftSpaceCrossFadeThroughTheClipsWithWrap () {
		Assert.Equal( "model Knight at (0, 0, 0) plays walk", Shown( Run( "", "Space" ) ) );
		Assert.Equal( "model Knight at (0, 0, 0) plays attack", Shown( Run( "", "Space" ) ) );
		Assert.Equal( "model Knight at (0, 0, 0) plays idle", Shown( Run( "", "Space" ) ) );
		Assert.Equal( "model Knight at (0, 0, 0) plays attack", Shown( Run( "", "LeftShift Space" ) ) );
		Assert.Contains( "[3/3]", Labels() );
		Assert.Single( Find( "Knight" ).animation.Cast<AnimationState>(), s => s.enabled );
	}

	[Fact]
	public void TheAnimationSliderPicksAClip () {
		Assert.Equal( "model Knight at (0, 0, 0) plays walk", Shown( Run( "", "Click:180,39", "" ) ) );
		Assert.Contains( "walk", Labels() );
	}

	[Fact]
	public void PartTogglesHideAndShowTheirRenderers () {
		// Describe prints a toggle with value 0 as "off" followed by its text.
		Assert.Contains( "toggle at 10,44: off Knight Skin", Run( "", "Click:50,52" ) );
		Assert.False( Find( "Knight Skin" ).transform.renderer.enabled );
		Run( "Click:50,68" );
		Assert.False( Find( "Knight Mesh" ).transform.renderer.enabled );
		Run( "Click:50,52" );
		Assert.True( Find( "Knight Skin" ).transform.renderer.enabled );
	}

	[Fact]
	public void OneModelIgnoresReturnAndFewEntriesDrawNoSlider () {
		Viewer.Build( new[] { "Solo:a,b" } );
		// With one model, Return changes nothing, and no slider is drawn.
		Assert.Equal( "model Solo at (0, 0, 0) plays a", Shown( Run( "", "Return" ) ) );
		Assert.DoesNotContain( GUI.drawn, d => d.control == "slider" );
		Assert.Equal( "model Solo at (0, 0, 0) plays b", Shown( Run( "", "Space" ) ) );
		Assert.Equal( "model Solo at (0, 0, 0) plays a", Shown( Run( "", "Space" ) ) );
	}

	[Fact]
	public void AModelWithNoClipsDrawsNoClipRowAndIgnoresSpace () {
		Viewer.Build( new[] { "Knight:idle,walk", "Rock" } );
		// Rock has no clip states, so FirstOrDefault returns null and Describe prints "nothing".
		Assert.Equal( "model Rock at (1, 0, 0) plays nothing", Shown( Run( "", "Space", "", "Return", "", "Space" ) ) );
		Assert.DoesNotContain( "Animation", Labels() );
	}

	// ================================================================================================
	//	MoveCamera
	// ================================================================================================
	[Fact]
	public void TheCameraStartsAboveTheModelFacingIt () {
		// These match distance 5 at a Y rotation of 10°: 5·sin 10° ≈ 0.87 high and 5·cos 10° ≈
		// 4.92 back, looking at the origin.
		Assert.EndsWith( "camera at (0, 0.87, -4.92) looks at (0, 0, 0)\n", Run( "" ) );
		Assert.Equal( "0 10 5 0", Readouts() );
	}

	[Fact]
	public void TheLeftButtonDragOrbitsAndTheWheelMovesInAndOut () {
		// Mouse movement without a held button leaves the readouts as they were.
		Run( "", "MouseX:2 MouseY:1" );
		Assert.Equal( "0 10 5 0", Readouts() );
		// GetMouseButton(0) checks KeyCode.Mouse0, so holding Mouse0 makes the same movement turn
		// the camera.
		Run( "Mouse0 MouseX:2 MouseY:1" );
		Assert.Equal( "352 14 5 0", Readouts() );
		Run( "Wheel:1" );
		Assert.Equal( "4.5", Readout( "Distance" ) );
		Run( "Wheel:-1" );
		Assert.Equal( "5", Readout( "Distance" ) );
	}

	[Theory]
	[InlineData( "W", 1, "0 11 5 0" )]
	[InlineData( "UpArrow", 1, "0 11 5 0" )]
	[InlineData( "S", 1, "0 9 5 0" )]
	[InlineData( "DownArrow", 1, "0 9 5 0" )]
	[InlineData( "A", 1, "355 10 5 0" )]
	[InlineData( "LeftArrow", 1, "355 10 5 0" )]
	[InlineData( "D", 1, "5 10 5 0" )]
	[InlineData( "RightArrow", 1, "5 10 5 0" )]
	[InlineData( "Plus", 1, "0 10 4.9 0" )]
	[InlineData( "KeypadPlus", 1, "0 10 4.9 0" )]
	[InlineData( "Minus", 1, "0 10 5.1 0" )]
	[InlineData( "KeypadMinus", 1, "0 10 5.1 0" )]
	[InlineData( "PageUp", 10, "0 10 5 0.2" )]
	[InlineData( "LeftShift PageDown", 1, "0 90 5 0" )]
	[InlineData( "LeftShift PageUp", 1, "0 90 5 0" )]
	public void HeldKeysMoveTheCamera ( string keys, int frames, string readouts ) {
		// The empty first line keeps the Start frame free of keys, so exactly the given number of
		// frames hold them.
		Run( Enumerable.Repeat( keys, frames ).Prepend( "" ).ToArray() );
		Assert.Equal( readouts, Readouts() );
	}

	[Fact]
	public void RotationKeysTurnFlipAndAutoRotate () {
		Run( "", "Comma" );
		Assert.Equal( "315", Readout( "X Rotation" ) );
		Run( "", "Period", "", "Period" );
		Assert.Equal( "45", Readout( "X Rotation" ) );
		Run( "", "Backspace" );
		Assert.Equal( "225", Readout( "X Rotation" ) );
		Run( "", "Backspace" );
		Assert.Equal( "45", Readout( "X Rotation" ) );
		Run( "", "X", "" );
		Assert.Equal( "49", Readout( "X Rotation" ) );
		Run( "X", "", "LeftShift X", "" );
		Assert.Equal( "45", Readout( "X Rotation" ) );
		Run( "", "Y", "" );
		Assert.Equal( "39 11 5 0", Readouts() );
		Run( "", "Alpha0" );
		string stopped = Readouts();
		Run( "", "" );
		Assert.Equal( stopped, Readouts() );
		Assert.StartsWith( "0 ", stopped );
	}

	[Theory]
	[InlineData( "F1", "0 10 5.5" )]
	[InlineData( "F2", "0 30 5.5" )]
	[InlineData( "F3", "0 45 5.5" )]
	[InlineData( "F4", "0 90 5.5" )]
	[InlineData( "F5", "0 0 5.5" )]
	[InlineData( "F6", "90 0 5.5" )]
	[InlineData( "F7", "180 0 5.5" )]
	[InlineData( "F8", "270 0 5.5" )]
	[InlineData( "F12", "0 10 5" )]
	public void FunctionKeysSetAViewAndStopRotation ( string key, string readouts ) {
		// X, Y and Wheel:-1 first start rotation and move the distance to 5.5, so each key shows
		// whether it keeps or resets them; Target Y is left out of the comparison.
		Run( "", "X", "Y", "Wheel:-1", key, "" );
		Assert.StartsWith( readouts + " ", Readouts() );
	}

	[Theory]
	[InlineData( "Minus", 60, "Distance", "10" )]
	[InlineData( "Plus", 60, "Distance", "0" )]
	[InlineData( "W", 100, "Y Rotation", "90" )]
	[InlineData( "S", 120, "Y Rotation", "-90" )]
	[InlineData( "PageUp", 110, "Target Y", "2" )]
	[InlineData( "PageDown", 1, "Target Y", "0" )]
	public void TheCameraValuesStayWithinTheirBounds ( string key, int frames, string name, string value ) {
		// No empty first line here, so the key is also held on the Start frame. At the
		// single-frame steps of the test above, the counts overshoot each bound: 60 Minus frames
		// would reach 11 from 5, and 100 W frames would reach 110 from 10.
		Run( Enumerable.Repeat( key, frames ).ToArray() );
		Assert.Equal( value, Readout( name ) );
	}

	// ================================================================================================
	//	DisplayHelp
	// ================================================================================================
	[Fact]
	public void HReleasedAfterThreeTenthsOfASecondHidesTheHelpAndPressedShowsIt () {
		Run( "" );
		Assert.True( HelpShown() );
		// Time.time grows by 0.1 each frame, so the number of H lines sets how long H is held
		// before its release.
		Run( "H", "H", "H", "H", "" );
		Assert.False( HelpShown() );
		// The H line itself stays drawn while the rest of the help is hidden.
		Assert.Contains( "H\t\t\t\t\t\t\tToggle Help\n", Labels() );
		Run( "H", "" );
		Assert.True( HelpShown() );
		Run( "H", "H", "H", "" );
		Assert.False( HelpShown() );
	}

}
