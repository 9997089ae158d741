using UnityEngine;

namespace Belravio.Util
{
	/// <summary>
	/// One instance of T for the whole run: Instance finds the scene's T or makes one, and the
	/// first instance is kept across scenes while a later duplicate is destroyed.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get {
				if (instance == null) {
					instance = (T)FindObjectOfType(typeof(T));
					if (instance == null) {
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}

		protected virtual void Awake()
		{
			if (instance == null) {
				instance = this as T;
			} else if (instance != this) {
				Destroy(gameObject);
				return;
			}
			DontDestroyOnLoad(gameObject);
		}
	}
}
