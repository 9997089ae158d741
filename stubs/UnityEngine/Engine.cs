// Stand-in for the engine's player loop: the host registers each scene's builder and runs the
// frames; this runs the scripts' lifecycle, coroutines, Instantiate and the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1f / 60f;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		internal static string pendingLevel;
		static bool building;

		public static bool QuitRequested { get; internal set; }

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Destroys everything, kept objects too, and resets time and input: a fresh start.
		/// </summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) {
				Kill(go);
			}
			destroyQueue.Clear();
			coroutines.Clear();
			later.Clear();
			pendingLevel = null;
			QuitRequested = false;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Reset();
		}

		/// <summary>
		/// Unloads the scene but for the DontDestroyOnLoad objects, builds the named one, then
		/// runs every Awake.
		/// </summary>
		public static void Load(string name)
		{
			foreach (var go in objects.ToArray()) {
				if (!go.Root.keep) {
					Kill(go);
				}
			}
			building = true;
			try {
				scenes[name]();
			} finally {
				building = false;
			}
			foreach (var go in objects.ToArray()) {
				Awaken(go, false);
			}
		}

		/// <summary>
		/// Takes a hierarchy that the host built out of the scene: it is only instantiated.
		/// </summary>
		public static GameObject Prefab(GameObject root)
		{
			root.prefab = true;
			objects.Remove(root);
			foreach (Transform child in root.transform) {
				Prefab(child.gameObject);
			}
			return root;
		}

		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Scripts()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			Physics.Simulate();
			foreach (var b in Scripts()) {
				Call(b, "Update", null);
			}
			foreach (var b in Scripts()) {
				Call(b, "LateUpdate", null);
			}
			foreach (var c in coroutines.ToArray()) {
				Resume(c);
			}
			foreach (var action in later.ToArray()) {
				if (action.Key <= Time.time) {
					later.Remove(action);
					action.Value();
				}
			}
			Input.EndFrame();
			EndOfFrame();
		}

		/// <summary>
		/// Runs the action in the frame when that many seconds have passed, as a reply that a
		/// stand-in receives.
		/// </summary>
		internal static void Later(float seconds, Action action)
		{
			later.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
		}

		/// <summary>
		/// Sends a message to every script of the scene, as the engine does with
		/// OnApplicationPause.
		/// </summary>
		public static void Broadcast(string methodName, object value)
		{
			foreach (var b in Scripts()) {
				Call(b, methodName, value);
			}
		}

		public static IEnumerable<T> FindAll<T>()
		{
			foreach (var go in objects.ToArray()) {
				foreach (var c in go.components.ToArray()) {
					if (c is T found && go.activeInHierarchy && Object.Alive(c)) {
						yield return found;
					}
				}
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (var b in FindAll<MonoBehaviour>()) {
				if (b.awoken) {
					list.Add(b);
				}
			}
			return list;
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0) {
				var list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in list) {
					Kill(o);
				}
			}
			if (pendingLevel != null) {
				var name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed) {
				return;
			}
			o.destroyed = true;
			var go = o as GameObject;
			if ((object)go == null) {
				var component = (Component)o;
				component.owner.components.Remove(component);
				return;
			}
			foreach (var c in go.components) {
				c.destroyed = true;
			}
			foreach (Transform child in go.transform) {
				Kill(child.gameObject);
			}
			go.transform.parent = null;
			objects.Remove(go);
		}

		/// <summary>
		/// Runs Awake on the object's scripts that have not had it, once the scene is built and
		/// while the object is active; with tree, on its children too.
		/// </summary>
		internal static void Awaken(GameObject go, bool tree)
		{
			if (building || go.prefab || !go.activeInHierarchy || go.destroyed) {
				return;
			}
			foreach (var c in go.components.ToArray()) {
				if (c is MonoBehaviour b && !b.awoken) {
					b.awoken = true;
					Call(b, "Awake", null);
				}
			}
			if (tree) {
				foreach (Transform child in go.transform) {
					Awaken(child.gameObject, true);
				}
			}
		}

		/// <summary>
		/// Calls a method by name, private ones too, with its one argument or none; an exception
		/// is logged, as the engine does.
		/// </summary>
		internal static object Call(Component target, string methodName, object value)
		{
			var method = FindMethod(target.GetType(), methodName);
			if (method == null) {
				return null;
			}
			try {
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) {
				for (var t = type; t != null && found == null; t = t.BaseType) {
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length <= 1) {
							found = m;
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) {
				coroutines.Add(c);
			}
			return c;
		}

		static void Advance(Coroutine c)
		{
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				c.done = true;
			}
			if (!c.done) {
				c.current = c.routine.Current;
				var wait = c.current as WaitForSeconds;
				if (wait != null) {
					c.waitUntil = Time.time + wait.seconds;
				}
			}
		}

		/// <summary>
		/// WaitForSeconds counts scaled time; a nested coroutine is waited for; a coroutine ends
		/// with its object.
		/// </summary>
		static void Resume(Coroutine c)
		{
			if (!Object.Alive(c.owner) || !Object.Alive(c.owner.gameObject)) {
				c.done = true;
			} else if (c.current is WaitForSeconds && Time.time < c.waitUntil) {
				return;
			} else if (c.current is Coroutine inner && !inner.done) {
				return;
			} else {
				Advance(c);
			}
			if (c.done) {
				coroutines.Remove(c);
			}
		}

		/// <summary>
		/// Clones the hierarchy; public fields are copied, and a reference inside the original
		/// points inside the clone.
		/// </summary>
		internal static T Clone<T>(T original) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map) {
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
				}
			}
			Awaken(copy, true);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
				}
			}
			foreach (Transform child in source.transform) {
				CloneTree(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object o && map.TryGetValue(o, out mapped)) {
				return mapped;
			}
			if (value is Object[] array) {
				var copy = (Object[])Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy[i] = (Object)Map(array[i], map);
				}
				return copy;
			}
			if (value is Events.UnityEvent e) {
				return e.Clone(target => (Object)Map(target, map));
			}
			return value;
		}
	}
}
