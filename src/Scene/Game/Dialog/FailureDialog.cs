/*
 * Button handlers for the failure dialog: Retry reloads the Game scene, Top loads the Top scene,
 * and the share buttons post a failure message through NativePlugin. Each click first plays the
 * select sound.
 */
using UnityEngine;
using ZigZagNyampoo.Manager;
using Belravio.Util;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.Game.Dialog
{
    public class FailureDialog : MonoBehaviour
    {
        public void OnClickRetry()
        {
            Log.D("Click Retry");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
            Application.LoadLevel("Game");
        }

        public void OnClickTop()
        {
			Log.D("Click Top");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
            Application.LoadLevel("Top");
        }

        public void OnClickFacebook()
        {
			Log.D("Click Facebook");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
			NativePlugin.ShareFacebook(GetShareMessage(), "http://app.example/download");
        }

		public void OnClickTwitter()
		{
			Log.D("Click Twitter");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
			NativePlugin.ShareTwitter(GetShareMessage(), "http://app.example/download");
		}

		/// <summary>
		/// Uses the same mode labels as the clear screen's message; a mode outside the four cases
		/// gives an empty label, and the stage number comes from GameManager.
		/// </summary>
		private string GetShareMessage() {
			string mode = string.Empty;
			switch (Singleton<GameManager>.Instance.Mode) {
				case GameMode.Normal:
				mode = "ふつう";
				break;
				
				case GameMode.Hard:
				mode = "ちょいムズ";
				break;
				
				case GameMode.VeryHard:
				mode = "げきムズ";
				break;

				case GameMode.SuperHard:
				mode = "ちょ〜げきムズ";
				break;
			}
			
			return string.Format("ムズい。。ↀωↀ… {0}の{1}面をクリアできず！ #激ムズジグザグにゃんぷー", mode, Singleton<GameManager>.Instance.Stage);
		}
    }
}
