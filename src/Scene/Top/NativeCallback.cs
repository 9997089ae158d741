/*
 * Title-scene message handlers: quitting the app, finishing ad removal, and revealing ButtonAD.
 */
using UnityEngine;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.Top {
	public class NativeCallback : MonoBehaviour {
		public GameController gameController;
		public GameObject ButtonAD;

		void OnSelectedAppQuit(string str) {
			Debug.Log("Quit App");
			Application.Quit();
		}

		void CompleteRemoveAD(string str) {
			Debug.Log("Complete Remove AD");

			// The flag is saved before the banner is removed, so GameController.Awake hides the
			// ads on later visits too.
			PlayerPrefsManager.RemovedAD = true;
			gameController.RemoveAD();
		}

		void ComoleteIOSRelease(string str) {
			ButtonAD.SetActive(true);
		}
	}
}
