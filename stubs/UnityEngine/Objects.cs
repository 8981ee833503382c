/*
========================================================================================================
	Stand-in for the game engine (no rendering): objects, components and the transform tree,
	with only the members that src/ and the example call.
========================================================================================================
*/

using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
	}

	public class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();
		private bool isActive = true;

		public Transform transform { get; }

		// ================================================================================================
		//	A new object joins the scene that the engine's frame step runs
		// ================================================================================================
		public GameObject ( string name ) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add( this );
		}

		public Animation animation => components.OfType<Animation>().FirstOrDefault();

		// Turning an object on plays its first clip when its Animation plays automatically.
		public bool active {
			get => isActive;
			set {
				isActive = value;
				if ( value && animation != null && animation.playAutomatically )
					animation.PlayFirst();
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add( component );
			return component;
		}

	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.components.OfType<Renderer>().FirstOrDefault();

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		// ================================================================================================
		//	This object's components of type T, then those of every object below it
		// ================================================================================================
		public T[] GetComponentsInChildren<T> () {
			// Inactive objects are searched too, unlike Unity, whose GetComponentsInChildren skips
			// them by default.
			List<T> found = new List<T>();
			Collect( transform, found );
			return found.ToArray();
		}

		static void Collect<T> ( Transform node, List<T> found ) {
			found.AddRange( node.gameObject.components.OfType<T>() );
			foreach ( Transform child in node.children )
				Collect( child, found );
		}

	}

	public class Transform : Component {

		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentNode;

		public Vector3 position;
		// The unit direction the transform faces, set by LookAt.
		public Vector3 forward { get; private set; }

		public Transform parent {
			get => parentNode;
			set {
				parentNode?.children.Remove( this );
				parentNode = value;
				parentNode?.children.Add( this );
			}
		}

		public void LookAt ( Vector3 worldPosition ) {
			float x = worldPosition.x - position.x, y = worldPosition.y - position.y, z = worldPosition.z - position.z;
			float length = System.MathF.Sqrt( x * x + y * y + z * z );
			forward = new Vector3( x / length, y / length, z / length );
		}

	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Camera : Component {
		/// <summary>
		/// The first Camera in the scene, unlike Unity, which looks for the one tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.scene.SelectMany( o => o.components ).OfType<Camera>().FirstOrDefault();
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class MeshFilter : Component {
	}

}
