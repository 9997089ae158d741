/*
 * Pressing Escape, which Unity also reports for Android's back button, pauses the game.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
	public class InputController : MonoBehaviour 
	{
		void Update () 
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				GameController.GetGameController().OnPause();
			}
		}
	}
}
