/*
 * Tutorial screen: it caps the content height for tall screens, and its Start button records that
 * the tutorial was seen before loading Game.
 */
using UnityEngine;
using UnityEngine.UI;
using ZigZagNyampoo.Manager;
using Belravio.Util;

namespace ZigZagNyampoo.Scene.Tutorial {
	public class GUIController : MonoBehaviour {
		public GameObject Contents;

		void Start () {
			SetUIPosition();
		}

		void SetUIPosition() {
			var rect = Contents.GetComponent<RectTransform>();
			Log.D(rect.rect.height);

			// Taller than 1100 means the content is re-anchored to the centre at 1100 high; a
			// height of 1300 becomes 1100.
			if(rect.rect.height > 1100) {
				rect.anchorMin = new Vector2(0.5f, 0.5f);
				rect.anchorMax = new Vector2(0.5f, 0.5f);
				rect.sizeDelta = new Vector2(rect.rect.width, 1100);
			}
		}

		public void OnClickStart() {
			Log.D("Click Start");
			SoundManager.Instance.PlaySE("se_select_button");

			// Once set, StageButton skips this scene and loads Game directly.
			PlayerPrefsManager.ShowedTutorial = true;
			Application.LoadLevel("Game");
		}
	}
}
