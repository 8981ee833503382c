/*
========================================================================================================
	Stand-in for the game engine (no rendering): the legacy Animation component and its clips.
	A clip only has a name; playing it means its state is marked as playing.
========================================================================================================
*/

using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public enum WrapMode { Default, Loop }

	public class AnimationClip : Object {
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		// Whether this clip plays.
		public bool enabled;
	}

	public class Animation : Component, IEnumerable {

		private readonly List<AnimationState> states = new List<AnimationState>();

		public bool playAutomatically = true;

		public void AddClip ( AnimationClip clip, string newName ) {
			states.Add( new AnimationState { name = newName, clip = clip } );
		}

		public int GetClipCount () => states.Count;

		public void Stop () {
			foreach ( AnimationState state in states )
				state.enabled = false;
		}

		// ================================================================================================
		//	The named clip plays and every other stops (there is no blending to show)
		// ================================================================================================
		public void CrossFade ( string animation ) {
			foreach ( AnimationState state in states )
				state.enabled = state.name == animation;
		}

		internal void PlayFirst () {
			if ( states.Count > 0 )
				CrossFade( states[0].name );
		}

		public IEnumerator GetEnumerator () => states.GetEnumerator();

	}

}
