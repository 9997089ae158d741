/*
 * Controls the game camera. Awake fits the viewport and field of view to the screen, and Start
 * places the camera at the first ReadyPath point aimed at the player. StartAnimation flies it
 * along that path. On completion it notifies GameController and removes itself, and until then it
 * re-aims at the player after each frame's updates.
 */
using UnityEngine;
using Belravio.Util;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.Game
{
    public class GameCamera : MonoBehaviour
    {
        public GameObject Player;

        void Awake()
        {
			SetCameraView();
        }

        void Start()
        {
            transform.position = iTweenPath.GetPath("ReadyPath")[0];
            transform.LookAt(Player.transform);
        }

        void LateUpdate()
        {
            transform.LookAt(Player.transform);
        }

        public void StartAnimation()
        {
            // iTween calls OnCompleteAnimation by name on this GameObject when the 1.5 second move
            // ends.
            iTween.MoveTo(gameObject,
                      iTween.Hash("path", iTweenPath.GetPath("ReadyPath"),
                                  "time", 1.5f,
                                  "easeType", "easeInOutCubic",
                                  "oncomplete", "OnCompleteAnimation")
                      );
        }

		private void SetCameraView () {
			Camera camera = gameObject.GetComponent<Camera>();

			float BASE_ASPECT = 0.6666667f;

			float nowAspect = ((float)Screen.width / (float)Screen.height);
			Log.D("Screen.width: " + Screen.width);
			Log.D("Screen.height: " + Screen.height);

			if (ScreenUtil.IsSupportDevice(nowAspect)) {
				Log.D("Support Device Size");
			}
			else {
				Log.D("Not Support Device Size");

				// Narrower screens get bars top and bottom, and wider ones get bars at the sides,
				// leaving a centred 0.5625 viewport that the field-of-view step then assumes.
				if (0.5625f > nowAspect) {
					float adjust = nowAspect / 0.5625f;
					camera.rect = new Rect(0, (1 - adjust) * 0.5f, 1, adjust);
				}
				else {
					float adjust = 0.5625f / nowAspect;
					camera.rect = new Rect((1 - adjust) * 0.5f, 0, adjust, 1);
				}

				nowAspect = 0.5625f;
			}
			
			// fieldOfViewは縦の視野角を出力する仕様
			float tanHalfVertical = Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad * 0.5f);
			// Scales the vertical angle so the horizontal view matches the 0.6666667 base aspect:
			// 60 degrees at an aspect of 0.5625 becomes about 68.8.
			float vertical = 2.0f * Mathf.Atan(tanHalfVertical * (BASE_ASPECT / nowAspect));
			camera.fieldOfView = vertical * Mathf.Rad2Deg;
		}

		private bool IsSupportDevice (float nowAspect) {
			if (System.Math.Abs(nowAspect - 0.6666667f) < 0.001f) {
				return true;
			}
			else if (System.Math.Abs(nowAspect - 0.5633803f) < 0.001f) {
				return true;
			}
			else if (System.Math.Abs(nowAspect - 0.5622189f) < 0.001f) {
				return true;
			}
			else if (System.Math.Abs(nowAspect - 0.5625f) < 0.001f) {
				return true;
			}
			else if (System.Math.Abs(nowAspect - 0.5625f) < 0.001f) {
				return true;
			}
			else if (System.Math.Abs(nowAspect - 0.6081081f) < 0.001f) {
				return true;
			}

			return false;
		}

        void OnCompleteAnimation()
        {
            GameController.GetGameController().OnCompleteStartAnimation();
            // Destroys only this component, so LateUpdate stops tracking the player while the
            // Camera itself stays.
            Destroy(this);
        }
    }
}
