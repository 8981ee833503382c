using UnityEngine;

/*
========================================================================================================
	MoveCamera
	
	Mouse Input:
		Left Mouse Button: Orbit camera around target model
		Wheel: Move camera in and out from target model
		
	Keyboard Input:
		W/S,
		Up/Down:			Change vertical angle
		A/D,
		Left/Right:		Change horizontal angle
		+/-:				Move camera in/out
		Page Up/Down:	Move camera target up/down
		
========================================================================================================
*/

public class MoveCamera : MonoBehaviour {

    private Camera  current;
    private float   radius;			// Distance from target
    private float   targetY;		// Increment on Y for a wider/higher target
    private float   xAngle;			// Horizontal Angle
    private float   yAngle;			// Vertical Angle
	/// <summary>
	/// When set, the matching angle keeps changing every frame by xStep or yStep.
	/// </summary>
	private bool 		rotatingX = false;
	private bool		rotatingY = false;
	private float		xStep = 2;
	private float		yStep = 1f;
	
	// ================================================================================================
	//		Set default values and transform the main camera
	// ================================================================================================
    void Start () {
        if ( current == null && Camera.main != null ) {
            current = Camera.main;
            radius = 5;
            targetY = 0;
            xAngle = 0;
            yAngle = -80;
			TransformCamera();
        }
    }
	
	// ================================================================================================
	// Update the camera on all calls
	// ================================================================================================
	void Update () {
		
		// Panic - We should have a camera
		if ( current == null ) return;
		
		// Mouse
		ControlCamera();
		
		// Do any camera rotations
		RotateCamera();
		
		// Do Camera Updates
		UpdateCamera();
		
		// Transform the camera
		TransformCamera();
		
	}
	
	// ================================================================================================
	//		Mouse Input controls the camera when enabled
	// ================================================================================================
    void ControlCamera () {
		
        if (Input.GetMouseButton(0)) {
            // Dragging with the left button orbits; mouse motion is scaled by 4 degrees per axis
            // unit.
            xAngle -= Input.GetAxis("Mouse X") * 4;
            yAngle += Input.GetAxis("Mouse Y") * 4;
        }
		
        if ( Input.GetAxis("Mouse ScrollWheel") > 0) {
            radius -= .5f;
        }
		
        if ( Input.GetAxis("Mouse ScrollWheel") < 0) {
            radius += .5f;
        }
		
		// Keyboard Input
		if ( Input.GetKey( KeyCode.S ) || Input.GetKey(KeyCode.DownArrow) )
			yAngle -= .99f;
		if ( Input.GetKey( KeyCode.W ) || Input.GetKey(KeyCode.UpArrow) )
			yAngle += .99f;
		if ( Input.GetKey( KeyCode.A ) || Input.GetKey(KeyCode.LeftArrow) )
			xAngle -= 5f;
		if ( Input.GetKey( KeyCode.D )  || Input.GetKey(KeyCode.RightArrow) )
			xAngle += 5f;
		if ( Input.GetKey( KeyCode.PageUp ) )
		{
			targetY += .02f;
			// Holding Left Shift while moving the target also resets the vertical angle to 0,
			// which TransformCamera then clamps to -0.01.
			if ( Input.GetKey( KeyCode.LeftShift ) )
				yAngle = 0;
		}
		if ( Input.GetKey( KeyCode.PageDown ) )
		{
			targetY	-= .02f;
			if ( Input.GetKey( KeyCode.LeftShift ) )
				yAngle = 0;
		}
		if ( Input.GetKey( KeyCode.KeypadPlus ) || Input.GetKey(KeyCode.Plus) )
			radius -= .1f;
		if ( Input.GetKey( KeyCode.KeypadMinus ) || Input.GetKey(KeyCode.Minus) )
			radius += .1f;
		
		
	}

	// ================================================================================================
	//		Process any camera rotation events
	// ================================================================================================
	void RotateCamera () {
		
		// Toggle between two orientations
		if ( Input.GetKeyDown( KeyCode.Backspace ) ) 
		{
			// Backspace flips to the opposite side; e.g. 30 becomes 210 and 210 becomes 30.
			if (xAngle > 180) 
				xAngle = xAngle - 180;
			else
				xAngle = xAngle + 180;
		}
		
		// Set original Orientation
		if ( Input.GetKeyDown( KeyCode.Alpha0 ) ) 
		{
			xAngle = 0;
			rotatingX = false;
			rotatingY = false;
		}

		// Rotate 45 degrees left
		if ( Input.GetKeyDown ( KeyCode.Comma ) )
			xAngle -= 45;
		// Rotate 45 degrees right
		if ( Input.GetKeyDown ( KeyCode.Period ) )
			xAngle += 45;

		// Toggle X-Axis Rotation
		if ( Input.GetKeyDown( KeyCode.X ) ) 	{
			rotatingX = !rotatingX;
			// Left Shift picks the opposite spin direction when auto-rotation is toggled on.
			xStep = !Input.GetKey(KeyCode.LeftShift) ? 2 : -2;
		} else if ( Input.GetKeyDown( KeyCode.Y ) ) { // Toggle Y-Axis Rotation
			rotatingY = !rotatingY;
			yStep = !Input.GetKey(KeyCode.LeftShift) ? .5f : -.5f;
		}
		
		// Do our X Rotations
		if ( rotatingX ) {
			xAngle += xStep;
		}
		
		// Do our Y Rotations
		if ( rotatingY ) {
			yAngle += yStep;
			// Auto vertical rotation bounces between about -0.01 and -90 by reversing the step at
			// either end.
			if ( yAngle > -.01f || yAngle < -90 ) 
				yStep = -yStep;
		}
		
	}
	
    // ================================================================================================
	//		Hotkeys for quick view changes
	// ================================================================================================
    void UpdateCamera () {
		
        if ( current != null ) {
            if (Input.GetKeyDown(KeyCode.F1)) { // DOWNVIEW
                yAngle = -80;
                xAngle = 0;
				rotatingX = false;
				rotatingY = false;
            }
			if (Input.GetKeyDown(KeyCode.F2)) { // FRONTVIEW
                yAngle = -60;
                xAngle = 0;
				rotatingX = false;
				rotatingY = false;
            }
			if (Input.GetKeyDown(KeyCode.F3)) { // MODELVIEW
                yAngle = -45;
                xAngle = 0;
				rotatingX = false;
				rotatingY = false;
            }
            if (Input.GetKeyDown(KeyCode.F4)) { // SIDEVIEW
                // -0.01 rather than 0 matches the upper clamp in TransformCamera.
                yAngle = -.01f;
                xAngle = 0;
				rotatingX = false;
				rotatingY = false;
            }
            if (Input.GetKeyDown(KeyCode.F5)) { // TOPVIEW
                yAngle = -90;
                xAngle = 0;
				rotatingX = false;
				rotatingY = false;
            }
            if (Input.GetKeyDown(KeyCode.F6)) { // 90VIEW
                yAngle = -90;
                xAngle = 90;
				rotatingX = false;
				rotatingY = false;
            }
            if (Input.GetKeyDown(KeyCode.F7)) { // 180VIEW
                yAngle = -90;
                xAngle = 180;
				rotatingX = false;
				rotatingY = false;
            }
            if (Input.GetKeyDown(KeyCode.F8)) { // 270VIEW
                yAngle = -90;
                xAngle = 270;
				rotatingX = false;
				rotatingY = false;
            }
            if (Input.GetKeyDown(KeyCode.F12)) { // RESET
                radius = 5;
                targetY = 0;
                xAngle = 0;
                yAngle = -80;
				rotatingX = false;
				rotatingY = false;
            }
        }
        
    }
	
	// ================================================================================================
	//		Calculate values from any angular changes and transform the camera
	// ================================================================================================
    void TransformCamera () {
        // All values are clamped here each frame: radius 0.01..10, xAngle kept near 0..360, yAngle
        // -179.99..-0.01, targetY 0..2.
        radius = radius < 0.01f ? 0.01f : radius;
        radius = radius > 10 ? 10 : radius;
        // Only one wrap is applied, so a single step past the range is folded back; e.g. -45
        // becomes 315.
        xAngle = xAngle < 0 ? xAngle + 360 : xAngle;
        xAngle = xAngle > 360 ? xAngle - 360 : xAngle;
        yAngle = yAngle < -179.99f ? -179.99f : yAngle;
        yAngle = yAngle >= -0.01f ? -0.01f : yAngle;
        targetY = targetY < 0 ? 0 : targetY;
        targetY = targetY > 2 ? 2 : targetY;
		
        Vector3 pos;
        // Spherical position around the target (0, targetY, 0): xAngle spins around the Y axis and
        // yAngle tilts from straight above; at yAngle -90 and xAngle 0 the camera sits at
        // (0, targetY, -radius).
        pos.x = radius * Mathf.Sin ( ( xAngle * Mathf.PI ) / 180 ) * Mathf.Sin( ( Mathf.Abs(yAngle) * Mathf.PI ) / 180 );
        // targetY is added after the cosine, so raising the target lifts the camera with it.
        pos.y = targetY + radius * Mathf.Cos( ( yAngle * Mathf.PI ) / 180 );
        pos.z = radius * Mathf.Cos ( ( xAngle * Mathf.PI ) / 180 ) * Mathf.Sin( ( yAngle * Mathf.PI ) / 180 );

        current.transform.position = pos;
        // The camera always faces the target point, raised by targetY on the Y axis.
        current.transform.LookAt( new Vector3( 0, targetY, 0 ) );
		
    }
	
	// ================================================================================================
	//		Camera Orientation values
	// ================================================================================================
    void OnGUI () {
        GUI.Label(new Rect(Screen.width - 140, 10, 80, 24), "X Rotation" );
		GUI.Label(new Rect(Screen.width - 30, 10, 30, 24), xAngle.ToString("##0") );
		
		GUI.Label(new Rect(Screen.width - 140, 26, 80, 24), "Y Rotation" );
		// Adding 90 shows the vertical angle relative to a level view, so -90 reads as 0.
		GUI.Label(new Rect(Screen.width - 30, 26, 30, 24), (yAngle+90).ToString("##0") );
		
		GUI.Label(new Rect(Screen.width - 140, 42, 80, 24), "Distance" );
		GUI.Label(new Rect(Screen.width - 30, 42, 30, 24), radius.ToString("##0.#") );
		
		GUI.Label(new Rect(Screen.width - 140, 58, 80, 24), "Target Y" );
		GUI.Label(new Rect(Screen.width - 30, 58, 30, 24), targetY.ToString("#0.#") );
    }
}
