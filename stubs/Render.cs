// Stand-in for the Unity engine (not Unity): camera, renderers, sound, particles, animation and UI as
// plain state that the host prints. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// Orthographic, looking along +z, its aspect taken from the screen.
	public class Camera : Component {
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main {
			get { return Engine.All<Camera>().FirstOrDefault(); }
		}

		float halfWidth {
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (position.x / Screen.width * 2 - 1) * halfWidth, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z), Vector3.forward);
		}

		// After LateUpdate: a renderer is seen while its box overlaps the main camera's view, and one that
		// stops being seen is sent OnBecameInvisible.
		internal static void Look() {
			Camera cam = main;
			if (cam == null) return;
			Vector3 c = cam.transform.position;
			foreach (Renderer r in Engine.All<Renderer>().ToList()) {
				Vector3 p = r.transform.position, s = r.transform.localScale / 2;
				bool seen = System.Math.Abs(p.x - c.x) <= cam.halfWidth + System.Math.Abs(s.x) && System.Math.Abs(p.y - c.y) <= cam.orthographicSize + System.Math.Abs(s.y);
				bool was = r.isVisible;
				r.isVisible = seen;
				if (was && !seen) r.gameObject.SendMessage("OnBecameInvisible");
			}
		}
	}

	public class Renderer : Component {
		public bool isVisible, enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object {}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	// Plays from Play until Stop; the names of the objects that played are kept for the host to print.
	public class AudioSource : Component {
		public static List<string> played = new List<string>();
		public AudioClip clip;
		public bool loop, isPlaying;

		public void Play() {
			isPlaying = true;
			played.Add(gameObject.name);
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public int emitted;

		public void Emit(int count) {
			emitted += count;
		}
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}

	// Plays once: after length seconds of game time it sends its end event to its object's scripts.
	public class Animator : Component {
		public float length;
		public string endEvent;
		float elapsed;

		void Update() {
			elapsed += Time.deltaTime;
			if (endEvent != null && elapsed >= length) {
				string e = endEvent;
				endEvent = null;
				gameObject.SendMessage(e);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : Component {
		public Color color = Color.white;

		public RectTransform rectTransform {
			get { return GetComponent<RectTransform>(); }
		}

		// Plain: sets the alpha at once.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			color.a = alpha;
		}
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;

		void OnEnable() {
			current = this;
		}

		// True only for a press that the host gave to a UI button.
		public bool IsPointerOverGameObject() {
			return Input.overUI;
		}
	}
}
