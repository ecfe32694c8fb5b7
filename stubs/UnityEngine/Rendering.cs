// Stand-in for the Unity engine (UnityEngine), not Unity itself: cameras, renderers, materials,
// meshes, text, animation and audio hold what the game sets on them; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public Color backgroundColor;
		public int cullingMask = -1;

		// The first enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.live) {
					Camera cam = go.camera;
					if (cam != null && cam.enabled && go.tag == "MainCamera")
						return cam;
				}
				return null;
			}
		}

		// A ray through a screen point (pixels from the bottom left), with a 60 degree
		// perspective over the camera's rect.
		public Ray ScreenPointToRay (Vector3 position) {
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			float vx = (position.x - rect.x * Screen.width) / w * 2 - 1;
			float vy = (position.y - rect.y * Screen.height) / h * 2 - 1;
			float t = (float)Math.Tan(30 * Mathf.Deg2Rad);
			Vector3 dir = transform.forward + transform.right * (vx * t * w / h) + transform.up * (vy * t);
			return new Ray(transform.position, dir);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] shared = { new Material() };

		public Material material {
			get { return shared[0]; }
			set { shared[0] = value; }
		}

		public Material[] materials {
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		// Nothing is drawn, so a renderer's own copies and the shared materials are one array.
		public Material[] sharedMaterials {
			get { return materials; }
			set { materials = value; }
		}
	}

	public class Material : Object {
		public Texture2D mainTexture;
		public Color color = Color.white;

		/// <summary>
		/// The name is ignored and color always set, unlike Unity, which sets only the named
		/// property.
		/// </summary>
		public void SetColor (string propertyName, Color c) {
			color = c;
		}
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Mesh : Object {
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class AnimationState {
		public float speed = 1, time, normalizedTime;
	}

	public class Animation : Behaviour {
		public string playing = string.Empty;
		Dictionary<string, AnimationState> states;

		public void Play (string animation) {
			playing = animation;
		}

		/// <summary>
		/// An unknown name gets a new state here; Unity gives null.
		/// </summary>
		public AnimationState this[string name] {
			get {
				if (states == null)
					states = new Dictionary<string, AnimationState>();
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;

		// There is no sound device: playing is heard by nobody.
		public void Play () {
		}
	}
}
