/*
 * Lets the user step through the child models that carry an Animation component, and through each
 * model's clips, with one model shown at a time. Start collects the models, parks each one out of
 * the way and shows the first. UpdateModel swaps the visible model through DeactivateModel and
 * ActivateModel, which share the positions array indexed by model. Update handles Return and
 * Space, and also applies index changes made by the OnGUI sliders by comparing them with the last
 * applied indices. OnGUI draws counters, names, sliders and per-mesh visibility toggles for the
 * active model.
 */
using UnityEngine;

/*
========================================================================================================
	AnimateTest

	This script list all animations available on the current model and can cycle through them while updating
	the animation texts
========================================================================================================
*/

public class AnimateTest : MonoBehaviour {

	/// <summary>
	/// Index into models of the shown model; the OnGUI slider can write it directly, and the next
	/// Update applies the change.
	/// </summary>
	public int currentModelIndex = -1;
	public int currentAnimationIndex = 0;
	
    /// <summary>
    /// models[i] is the GameObject of modelsAnimation[i], so the two arrays share one index.
    /// </summary>
    private GameObject[]    models;
    private Animation[]     modelsAnimation;
    /// <summary>
    /// Each model's position, saved before it is parked and restored when it is activated.
    /// </summary>
    private Vector3[]   	positions;
    private GameObject  	curModel;
    private string[]    	animationNames;
    /// <summary>
    /// Refilled from the active model on each activation so OnGUI can list a toggle per mesh.
    /// </summary>
    private MeshFilter[]    meshFilters;
    private SkinnedMeshRenderer[]   meshRenderers;
    /// <summary>
    /// Last applied indices; a mismatch with the current ones means a slider moved them.
    /// lastModelIndex starts at -1, so the first Update with several models reloads model 0.
    /// </summary>
    private int 			lastAnimationIndex = 0;
    private int 			lastModelIndex = -1;

	
	// ================================================================================================
	//	Assigns Models and Plays Default Animation
	// ================================================================================================
    void Start () {

    	// Collects the models only when none have been gathered yet.
    	if ( models == null || (models != null && models.Length == 0) )
    	{
			// Create a list of all the models that are children of our AnimateTest object
			if ( models != null ) models = null;
			modelsAnimation = GetComponentsInChildren<Animation>();
			models = new GameObject[modelsAnimation.Length];
			positions = new Vector3[modelsAnimation.Length];
			int i = 0;
			foreach( Animation model in modelsAnimation ) {
				models[i] = model.transform.gameObject;
				// Passes i explicitly because currentModelIndex is not set yet; this saves the
				// starting position and hides the model.
				DeactivateModel( models[i], i );
				i++;
			}
			
			// Select the first model in the list if we have any models in the list
			if ( models != null && models.Length > 0 && models[0] != null)
			{
				// This must be set before UpdateModel, because ActivateModel restores
				// positions[currentModelIndex].
				currentModelIndex = 0;
				UpdateModel( models[0] );		
			}
			
		}
            
    }

    // ================================================================================================
	//	Deactivates Supplied Model
	// ================================================================================================
	void DeactivateModel ( GameObject model, int index = -1 ) {
		
		if ( model != null ) {
			// With no index, the slot of currentModelIndex is used, so that index must still point
			// at this model.
			if ( index == -1 ) 
				positions[currentModelIndex] = model.transform.position;
			else
				positions[index] = model.transform.position;				
			model.animation.Stop();
			model.animation.playAutomatically = false;
			model.active = false;
			// Parked at a fixed far point; its real position stays in positions.
			model.transform.position = new Vector3( 1000, 1000, 1000);
		}
		
	}
	
	// ================================================================================================
	//	Activates Supplied Model
	// ================================================================================================
	void ActivateModel ( GameObject model ) {
		
		if ( model != null ) {
			model.animation.Stop();
			model.animation.playAutomatically = true;
			model.active = true;
			// Restores the position saved at deactivation, so currentModelIndex must already point
			// at this model.
			model.transform.position = positions[currentModelIndex];
			
			meshFilters = null;
			meshFilters = modelsAnimation[currentModelIndex].GetComponentsInChildren<MeshFilter>();
			meshRenderers = null;
			meshRenderers = modelsAnimation[currentModelIndex].GetComponentsInChildren<SkinnedMeshRenderer>();
				
		}
		
	}

    // ================================================================================================
	//	Gets all animations of current model and starts first animation if there are any
	// ================================================================================================
    void UpdateModel ( GameObject newModel, int prevIndex = -1 ) {

        if (newModel != null) {
            // This stays -1, with animationNames null, when the new model has no clips; Update
            // then skips all clip handling.
            currentAnimationIndex = -1;
			// Saves the outgoing model's position under prevIndex; on the first call curModel is
			// null and this does nothing.
			DeactivateModel ( curModel, prevIndex );
            animationNames = null;
            int animationCount = newModel.animation.GetClipCount();
            if (animationCount > 0) {
                animationNames = new string[animationCount];
                int index = 0;
                foreach (AnimationState animationState in newModel.animation) {
                    animationNames[index++] = animationState.clip.name;
                    // Each clip loops so it keeps playing while it is selected.
                    animationState.wrapMode = WrapMode.Loop;
                }
                currentAnimationIndex = 0;
				lastAnimationIndex = 0;
            }

            // Assigned before ActivateModel so the new model is the one shown.
            curModel = newModel;
			ActivateModel ( curModel );
        }
		
    }

    // ================================================================================================
	//	Handle User Input
	// ================================================================================================
	void Update () {
		
		// Model switching needs at least two models.
		if ( models != null && models.Length > 1 ) {
			// Kept so the outgoing model's position is saved under its own slot, not the new one.
			int priorValue = currentModelIndex;
			if ( Input.GetKeyDown ( KeyCode.Return ) ) {
				if ( Input.GetKey( KeyCode.LeftShift ) ) {
		            // Steps backward, wrapping from 0 to the last index and skipping null entries.
		            do {
						currentModelIndex--;
						if (currentModelIndex <= -1) {
							currentModelIndex = models.Length - 1;
						}
		            } while (models[currentModelIndex] == null);
				
				} else {
		            // Steps forward with wrap, for example with 3 models, index 2 becomes 3 and
		            // wraps to 0.
		            do {
						currentModelIndex++;
						if (currentModelIndex >= models.Length) {
							currentModelIndex = 0;
						}
		            } while (models[currentModelIndex] == null);
				}
	            UpdateModel(models[currentModelIndex], priorValue);
				lastModelIndex = currentModelIndex;
			}
			// Catches slider changes, clamps them into range and saves the outgoing model under
			// lastModelIndex.
			if ( lastModelIndex != currentModelIndex ) {
				currentModelIndex = currentModelIndex >= 0 ? currentModelIndex : 0;
				currentModelIndex = currentModelIndex < models.Length ? currentModelIndex : models.Length - 1;			
				UpdateModel( models[currentModelIndex], lastModelIndex );
				lastModelIndex = currentModelIndex;
			}
		}
		
		if ( curModel != null && animationNames != null ) {
			// Clips cycle the same way as models, with Left Shift going backward.
			if ( Input.GetKeyDown ( KeyCode.Space ) ) {
				if ( Input.GetKey( KeyCode.LeftShift ) ) {
					currentAnimationIndex--;
					if (currentAnimationIndex <= -1) 
						currentAnimationIndex = animationNames.Length - 1;
				} else {
					currentAnimationIndex++;
					if (currentAnimationIndex >= animationNames.Length) 
						currentAnimationIndex = 0;
				}
				StartAnimation();
				lastAnimationIndex = currentAnimationIndex;
			}
			
			// Applies a change made by the animation slider, clamped to the clip range.
			if ( lastAnimationIndex != currentAnimationIndex ) {
				currentAnimationIndex = currentAnimationIndex >= 0 ? currentAnimationIndex : 0;
				currentAnimationIndex = currentAnimationIndex < animationNames.Length ? currentAnimationIndex : animationNames.Length - 1;			
				StartAnimation();
				lastAnimationIndex = currentAnimationIndex;				
			}
			
		}
		
	}
	
    // ================================================================================================
	//	Stops all animations on current model and starts one with the supplied name
	// ================================================================================================
    void StartAnimation () {
        // Blends from the current clip into the selected one; currentAnimationIndex must be a
        // valid index.
        curModel.animation.CrossFade(animationNames[currentAnimationIndex]);
    }

    // ================================================================================================
	//	Labels
	// ================================================================================================
    void OnGUI () {

        if (curModel != null) {
			string counter;
			
			// Display Model Name and Sliders for Navigation
			counter = "[" + (currentModelIndex + 1) + "/" + models.Length + "]";
			GUI.Label(new Rect(10, 10, 60, 24), "Model");
			GUI.Label(new Rect(80, 10, 40, 24), counter);
			GUI.Label(new Rect(240, 10, 300, 24), curModel.name);
			// The slider appears only with more than two models; its float value is truncated to
			// an int and applied by the next Update.
			if ( models.Length > 2 )
				currentModelIndex = (int)GUI.HorizontalSlider( new Rect(130, 15, 100, 16), currentModelIndex, 0, models.Length - 1 );

			// Display Model Animation Name and Sliders for Navigation
			if ( animationNames != null && animationNames.Length > 0 ) {
				counter = "[" + (currentAnimationIndex + 1) + "/" + animationNames.Length + "]";
				GUI.Label(new Rect(10, 26, 60, 24), "Animation");
				GUI.Label(new Rect(80, 26, 40, 24), counter);
				GUI.Label(new Rect(240, 26, 300, 24), animationNames[currentAnimationIndex]);
				// The clip slider follows the same rule; the next Update starts the chosen clip.
				if ( animationNames.Length > 2 )
					currentAnimationIndex = (int)GUI.HorizontalSlider( new Rect(130, 31, 100, 16), currentAnimationIndex, 0, animationNames.Length - 1 );
			}
			
			// Toggles stack 16 pixels apart below the two label rows.
			int offset = 44;
			// Display Model Skinned Mesh Toggles
			if (meshRenderers != null && meshRenderers.Length > 0) {
				foreach (SkinnedMeshRenderer meshRenderer in meshRenderers) {
					// Each toggle writes straight back to the renderer, so unchecking hides that
					// mesh at once.
					meshRenderer.enabled = GUI.Toggle(new Rect(10, offset, 200, 16), meshRenderer.enabled,
													meshRenderer.name);
					offset += 16;
				}
			}
			
			// Display Model Mesh Toggles
			if (meshFilters != null && meshFilters.Length > 0) {
				foreach (MeshFilter meshFilter in meshFilters) {
					// Plain meshes get the same toggles, continuing the same offset after the
					// skinned ones.
					meshFilter.renderer.enabled = GUI.Toggle(new Rect(10, offset, 200, 16), meshFilter.renderer.enabled, meshFilter.name);
					offset += 16;
				}
			}
			
		}
		
    }

}
