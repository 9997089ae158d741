// Stand-in for the engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform, RectTransform): only what the scripts call, with the engine's lifecycle rules.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each GameObject joins the engine's object list when it is built. Its components are searched
	/// in the order they were attached, with the Transform first. Awake runs through the engine
	/// once the object is active.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			return Alive(a) ? (object)a == (object)b : !Alive(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (Alive(obj)) {
				Engine.destroyQueue.Add(obj);
			}
		}

		/// <summary>
		/// Unity ignores a child object here and warns; this stub marks the child's root instead,
		/// so the whole hierarchy survives loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.Root.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.objects) {
				foreach (var c in go.components) {
					if (type.IsInstanceOfType(c) && go.activeInHierarchy) {
						return c;
					}
				}
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Engine.Clone(original);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public bool CompareTag(string tag)
		{
			return owner.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object current;
		internal float waitUntil;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool prefab;

		public string tag = "Untagged";

		public bool activeSelf { get; internal set; } = true;

		public Transform transform { get; private set; }

		/// <summary>
		/// A RectTransform among the types replaces the Transform, as for a UI object.
		/// </summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			foreach (var type in types) {
				if (type != typeof(RectTransform)) {
					AddComponent(type);
				}
			}
		}

		internal GameObject Root { get { return (object)transform.parent == null ? this : transform.parent.gameObject.Root; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unity also accepts a path with slashes; this stub matches the exact name only.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		internal Component Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// An object already in the running scene gets its Awake at once.
		/// </summary>
		internal Component AddComponent(Type type)
		{
			var component = Attach((Component)Activator.CreateInstance(type));
			Engine.Awaken(this, false);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) {
				if (c is T found && Alive(c)) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Unity sends OnDisable and OnEnable when an object is switched; this stub sends neither.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) {
				Engine.Awaken(this, true);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>
		/// Calls the named method, private ones too, on each script of the object, unless it is
		/// inactive.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Unity by default logs an error when no script has the method; this stub says
			// nothing.
			if (!activeInHierarchy) {
				return;
			}
			foreach (var c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.Call(c, methodName, value);
				}
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			// This keeps localPosition, so the world position moves; Unity's parent setter keeps
			// the world position instead.
			set {
				if ((object)parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if ((object)value != null) {
					value.children.Add(this);
				}
			}
		}

		/// <summary>
		/// The parent's position plus localPosition; rotation and scale of the parents are left out.
		/// </summary>
		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 eulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.name == name);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Taken from sizeDelta: the host sizes full-screen rects to the screen.
		/// </summary>
		public Rect rect
		{
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}
	}
}
