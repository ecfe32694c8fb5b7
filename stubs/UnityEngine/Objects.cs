// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and the
// transform hierarchy. The scene is the list GameObject.live, which the host fills and runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// No == overload here, so a destroyed object stays non-null, unlike Unity, where a destroyed
	/// object compares equal to null.
	/// </summary>
	public class Object {
		public string name = string.Empty;

		// What Destroy asked for this frame; the host carries it out at the frame's end.
		public static List<Object> pendingDestroy = new List<Object>();

		public static void Destroy (Object obj) {
			if (obj != null)
				pendingDestroy.Add(obj);
		}

		public static void DestroyPending () {
			List<Object> pending = pendingDestroy;
			pendingDestroy = new List<Object>();
			foreach (Object obj in pending) {
				GameObject go = obj as GameObject;
				if (go != null)
					go.RemoveFromScene();
				else if (obj is Component)
					((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		// Clones a GameObject with its children and components; fields that point inside the
		// original point into the clone.
		public static T Instantiate<T> (T original) where T : Object {
			// Clones keep the original's name here, while Unity adds "(Clone)"; arrays and lists
			// are shared with the original through MemberwiseClone, where Unity copies serialized
			// ones.
			GameObject root = original as GameObject ?? ((Component)(object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			root.CloneInto(map, null);
			foreach (Object copy in map.Values) {
				for (Type t = copy.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(copy) as Object;
						if (value != null && map.ContainsKey(value))
							f.SetValue(copy, map[value]);
					}
				}
			}
			return (T)map[original];
		}

		internal Object Copy () {
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		// Every GameObject in the running scene, in the order they were made.
		public static List<GameObject> live = new List<GameObject>();

		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		public bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject () : this("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			live.Add(this);
		}

		public IEnumerable<Component> Components { get { return components.ToArray(); } }

		/// <summary>
		/// Matches the whole name only; Unity's Find also takes a path with slashes and skips
		/// inactive objects.
		/// </summary>
		public static GameObject Find (string name) {
			return live.Find(go => go.name == name);
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T)
					return (T)c;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent (Type componentType) {
			// No Awake or OnEnable is called here; Unity calls Awake when a component is added to
			// an active object.
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// A prefab is an asset, not part of the scene: only its clones run.
		public GameObject AsPrefab () {
			RemoveFromScene();
			return this;
		}

		internal void RemoveFromScene () {
			live.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.RemoveFromScene();
		}

		internal GameObject CloneInto (Dictionary<Object, Object> map, Transform parent) {
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			copy.tag = tag;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform)
					continue;
				Component cc = (Component)c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.CloneInto(map, copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	public class Transform : Component {
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			// Only position and rotation are kept here; Unity's parent setter also adjusts
			// localScale to keep the world scale.
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt (Vector3 worldPosition) {
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(dir);
		}

		public void Translate (float x, float y, float z) {
			position += rotation * new Vector3(x, y, z);
		}

		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void Rotate (float x, float y, float z) {
			Rotate(new Vector3(x, y, z));
		}

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
	}
}
