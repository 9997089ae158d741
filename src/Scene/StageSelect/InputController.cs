/*
 * Pressing Escape loads ModeSelect, like OnClickBack but with no sound.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.StageSelect {
	public class InputController : MonoBehaviour {
		void Update() {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.LoadLevel("ModeSelect");
			}
		}
	}
}
