/*
 * Shows the stage number. On screens that ScreenUtil does not report as supported, it shrinks the
 * UI Container to a centred area with a 0.5625 width-to-height ratio.
 */
using UnityEngine;
using ZigZagNyampoo.Manager;
using Belravio.Util;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.Game
{
    public class GUIController : MonoBehaviour
    {
        public GameObject TextStage;
		public GameObject Container;

		void Awake() {
            TextStage.GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.Stage.ToString();

			SetContainerSize();
		}

		private void SetContainerSize() {
			float nowAspect = ((float)Screen.width / (float)Screen.height);
			if (ScreenUtil.IsSupportDevice(nowAspect)) {
				Log.D("Support Device Size");
			}
			else {
				Log.D("Not Support Device Size");
				RectTransform rectTransform = Container.GetComponent<RectTransform>();
				float width = rectTransform.rect.width;
				float height = rectTransform.rect.height;
				// With both anchors at the centre, sizeDelta is the absolute size, which is why
				// the current width and height are read first.
				rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
				rectTransform.anchorMax = new Vector2(0.5f, 0.5f);

				// For example, a 0.45 screen scales the height by 0.8, and a 0.75 screen scales
				// the width by 0.75.
				if (0.5625f > nowAspect) {
					Log.D ("hoge");
					float adjust = nowAspect / 0.5625f;
					rectTransform.sizeDelta = new Vector2(width, height * adjust);
				}
				else {
					Log.D ("foo");
					float adjust = 0.5625f / nowAspect;
					rectTransform.sizeDelta = new Vector2(width * adjust, height);
				}
			}
		}
    }
}
