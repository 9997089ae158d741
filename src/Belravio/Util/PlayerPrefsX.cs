using UnityEngine;

namespace Belravio.Util
{
	/// <summary>
	/// Booleans and boolean arrays on top of PlayerPrefs: a bool as 1 or 0, an array as a string
	/// of '1' and '0'.
	/// </summary>
	public static class PlayerPrefsX
	{
		public static bool GetBool(string name, bool defaultValue = false)
		{
			return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string name, bool value)
		{
			PlayerPrefs.SetInt(name, value ? 1 : 0);
		}

		/// <summary>
		/// Empty where nothing is saved.
		/// </summary>
		public static bool[] GetBoolArray(string key)
		{
			string saved = PlayerPrefs.GetString(key);
			bool[] array = new bool[saved.Length];
			for (int i = 0; i < saved.Length; i++) {
				array[i] = saved[i] == '1';
			}
			return array;
		}

		public static void SetBoolArray(string key, bool[] array)
		{
			char[] saved = new char[array.Length];
			for (int i = 0; i < array.Length; i++) {
				saved[i] = array[i] ? '1' : '0';
			}
			PlayerPrefs.SetString(key, new string(saved));
		}
	}
}
