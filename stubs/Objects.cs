// Stand-in for the Unity engine (not Unity): objects, components and transforms, with only the members
// that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class HideInInspector : Attribute {}

	public class Object {
		public string name;
		internal bool dead;

		// Takes effect at the end of the frame: a GameObject goes with its children, a component alone.
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((target as GameObject) ?? ((Component)target).gameObject).kept = true;
		}

		// A copy of the object with shallow-copied components; returns the copy of what was given.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (original as GameObject) ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in from.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			Engine.Wake(copy);
			return original is GameObject ? copy : copy.components.First(c => c.GetType() == original.GetType());
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// An added Transform, such as a RectTransform, takes the place of the one the object had.
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			if (c is Transform t) {
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Engine.loading) WakeTree(this);
		}

		static void WakeTree(GameObject go) {
			if (!go.activeInHierarchy) return;
			Engine.Wake(go);
			foreach (Transform t in go.transform.children.ToList()) WakeTree(t.gameObject);
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToList()) Engine.Send(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoke, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
			return new Coroutine();
		}

		// Stops that very enumerator only.
		public void StopCoroutine(IEnumerator routine) {
			Engine.Stop(routine);
		}
	}

	// World position is the parent's position plus the local one; rotation and scale are the object's own.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// As in Unity, the object keeps its world position when its parent changes.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public void Translate(float x, float y, float z) {
			position += rotation * new Vector3(x, y, z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition, offsetMin, offsetMax;
	}
}
