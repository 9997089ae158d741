/*
 * Escape returns to StageSelect without marking the tutorial as seen.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Tutorial {
	public class InputController : MonoBehaviour {
		void Update() {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.LoadLevel("StageSelect");
			}
		}
	}
}
