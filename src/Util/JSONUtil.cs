/*
 * Checks whether a LitJson value is an object holding the key; null, non-object and non-dictionary
 * values give false.
 */
using UnityEngine;
using System.Collections;
using LitJson;

namespace ZigZagNyampoo.Util {
	public class JSONUtil {
		public static bool JsonDataContainsKey(JsonData json, string key) {
			if(json == null) return false;
			if(!json.IsObject) return false;

			var dict = json as System.Collections.IDictionary;
			if(dict == null) return false;

			return dict.Contains(key);
		}
	}
}
