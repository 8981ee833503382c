/*
 * Shows a key-binding help panel when the scene starts and lets the H key show or hide it, while a
 * hint line for H stays on screen at all times.
 */
using UnityEngine;

/*
========================================================================================================

	Display Help For Animation Sample Scene

========================================================================================================
*/

public class DisplayHelp : MonoBehaviour {

	/// <summary>
	/// Time the panel was last shown by H; it starts at 0.
	/// </summary>
	private float helpTime = 0;
	private bool displayHelp = true;
	
	// ================================================================================================
	//	Determine how long to display help if H is pressed
	// ================================================================================================
	void OnGUI () {
		// Pressing H while the panel is hidden shows it and stamps the time.
		if ( Input.GetKeyDown( KeyCode.H ) && !displayHelp) {
			displayHelp = true;
			helpTime = Time.time;
		}
		// Releasing H hides the panel only after more than 0.3 s since the stamp. For a press at
		// 5.0, a release at 5.2 leaves the panel open and a release at 5.5 closes it.
		if ( Input.GetKeyUp( KeyCode.H ) && Time.time - .3f > helpTime ) {
			displayHelp = false;
		}
		
		// The panel is anchored to the bottom of the screen, above the hint line.
		if ( displayHelp ) 
			GUI.Label(new Rect(10, Screen.height - 228, 600, 202), 
			"Return\t\t\t\t\tNext Model (Left Shift for Previous)\n"+
			"Space\t\t\t\t\tNext Animation (Left Shift for Previous)\n"+
			"F1 .. F8\t\t\t\t\tDefault Cameras\n"+
			"WASD\t\t\t\t\tRotate Camera\n"+
			"+/-\t\t\t\t\t\tMove Camera forward/backward\n"+
			"PageUp/PageDn\tAlter camera target up/down\n"+
			"Backspace\t\t\tToggle view behind/in front\n"+
			"X\t\t\t\t\t\t\tToggle auto horizontal rotation (Left Shift for opposite direction)\n"+
			"Y\t\t\t\t\t\t\tToggle auto vertical rotation\n"+
			",\t\t\t\t\t\t\tRotate 45 degrees left\n"+
			".\t\t\t\t\t\t\tRotate 45 degrees right\n"+
			"0\t\t\t\t\t\t\tStop all rotation and set to view behind\n"+
			"F12\t\t\t\t\t\tReset to starting Camera\n"
			);
		
		GUI.Label(new Rect(10, Screen.height - 33, 600, 24), 
		"H\t\t\t\t\t\t\tToggle Help\n"
		);
		
	}
	
}
