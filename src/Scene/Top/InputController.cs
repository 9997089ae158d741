/*
 * Escape opens the quit dialog through NativePlugin; in the editor that quits directly.
 */
using UnityEngine;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.Top {
	public class InputController : MonoBehaviour {
		void Update() {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				NativePlugin.ShowQuitDialog();
			}
		}
	}
}
