/*
 * Escape, which includes Android's back button, returns to the Top scene.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.ModeSelect
{
	public class InputController : MonoBehaviour {

		void Update () {
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel("Top");
			}
		}
	}
}
