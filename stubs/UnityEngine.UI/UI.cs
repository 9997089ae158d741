// Stand-in for the engine's UI components and events: they keep what the scripts set, and a
// button's onClick calls the handlers wired to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		/// <summary>
		/// The editor's wiring: a method of a component, called by name; a clone calls the
		/// clone's component.
		/// </summary>
		public void AddPersistentListener(Component target, string methodName)
		{
			persistent.Add(new KeyValuePair<Object, string>(target, methodName));
		}

		public void Invoke()
		{
			foreach (var call in persistent.ToArray()) {
				if (call.Key != null) {
					Engine.Call((Component)call.Key, call.Value, null);
				}
			}
			foreach (var listener in listeners.ToArray()) {
				try {
					listener();
				} catch (Exception e) {
					Debug.LogError(e);
				}
			}
		}

		internal UnityEvent Clone(Func<Object, Object> map)
		{
			var copy = new UnityEvent();
			foreach (var call in persistent) {
				copy.persistent.Add(new KeyValuePair<Object, string>(map(call.Key), call.Value));
			}
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;

		/// <summary>
		/// Placeholder sprites have no pixels, so the size stays.
		/// </summary>
		public void SetNativeSize()
		{
		}
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class InputField : Component
	{
		public string text = "";
	}
}
