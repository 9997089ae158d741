/*
 * Drives the stage-clear screen. Awake picks which buttons to show from the current stage and the
 * campaign state. Start stops the music, plays the success sound and shows a result ad after one
 * second. The click handlers return to Top, advance to the next stage, post a share message or
 * open the campaign dialog.
 */
using UnityEngine;
using System.Collections;
using ZigZagNyampoo.Manager;
using Belravio.Util;
using Belravio.Campaign;
using ZigZagNyampoo.Util;
using ZigZagNyampoo.Dialog;

namespace ZigZagNyampoo.Scene.Clear
{
    public class GUIController : MonoBehaviour
    {
		public GameObject ButtonNext;
		public GameObject ButtonCampaign;
		public GameObject ImageLastStage;
		public GameObject CampaignDialog;
		public GameObject PanelOverlay;

		void Awake () {
            // From stage 100 up, Next is hidden, so this screen offers no way to advance further.
            if (Singleton<GameManager>.Instance.Stage >= 100)
			{
				ButtonNext.SetActive(false);
				ImageLastStage.SetActive(true);
			}

			// The campaign button appears only on multiples of 100, such as stage 100 or 200, and
			// only while a campaign is running.
			if (Singleton<GameManager>.Instance.Stage % 100 == 0
				&& Singleton<CampaignManager>.Instance.IsDuringCampaign()) {
				ButtonCampaign.SetActive(true);
			}
		}

        void Start()
        {
			StartCoroutine(ShowResultAD());

			Singleton<SoundManager>.Instance.StopBGM();
			Singleton<SoundManager>.Instance.PlaySE("se_result_success");
        }

		public void OnClickTop()
		{
			Log.D("Click Top");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
			Application.LoadLevel("Top");
		}

		public void OnClickNext()
		{
			Log.D("Click Next");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
            // The stage is incremented before Game loads so that JSONParser reads the next file,
            // e.g. stage_13 after clearing 12.
            Singleton<GameManager>.Instance.Stage++;
			Application.LoadLevel("Game");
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

		public void OnClickCampaign()
		{
			Log.D("Click Campaign");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
			GameObject clone = Instantiate (CampaignDialog);
			clone.GetComponent<CampaignDialog>().SetCallFromClearDialog(PanelOverlay);
		}

		private IEnumerator ShowResultAD () {
			yield return new WaitForSeconds (1.0f);
			NativePlugin.ShowResultAD ();
		}

		/// <summary>
		/// Builds the post from a per-mode label and the stage number; a mode outside the four
		/// cases leaves the label empty.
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
			
			return string.Format("やった！٩( 'ω' )و{0}の{1}面をクリア！ #激ムズジグザグにゃんぷー", mode, Singleton<GameManager>.Instance.Stage);
		}
    }
}
