/*
 * Starts the title BGM. If ad removal was saved earlier, it also destroys the banner and the
 * remove-ad button in Awake.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using ZigZagNyampoo.Manager;
using Belravio.Util;

namespace ZigZagNyampoo.Scene.Top {
	public class GameController : MonoBehaviour {
			public NendAdBanner NendAD;
			public GameObject ButtonRemoveAD;

			void Awake() {
				if(PlayerPrefsManager.RemovedAD) {
					RemoveAD();
				}
			}

			void Start() {
				SoundManager.Instance.PlayBGM("bgm_others");
			}

			/// <summary>
			/// Also called by NativeCallback once a removal completes.
			/// </summary>
			public void RemoveAD() {
				NendAD.Destroy();
				Destroy(ButtonRemoveAD);
			}
	}
}
