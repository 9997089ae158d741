/*
 * Handles the title screen's buttons. Awake sets the sound button's sprite from the saved sound
 * flag and asks CampaignManager to load the campaign. Its callback reveals the campaign button
 * only while a campaign is running. Most buttons play the select sound and then hand off to
 * NativePlugin, load ModeSelect, or spawn the campaign dialog.
 */
using UnityEngine;
using Belravio.Campaign;
using UnityEngine.UI;
using Belravio.Util;
using Belravio.SimpleGA;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.Top {
	public class GUIController : MonoBehaviour {
		public GameObject ButtonAD;
		public GameObject ButtonCampaign;
		public GameObject CampaignDialog;
		public GameObject ButtonSound;
		public Sprite SpriteButtonSoundOff;
		public Sprite SpriteButtonSoundOn;

		void Awake() {
			SetSoundButtonState();

			CampaignManager.Instance.LoadCampaign(() => {
				// The null check lets the callback run safely when no campaign button is assigned.
				if(CampaignManager.Instance.IsDuringCampaign() && ButtonCampaign != null) {
					ButtonCampaign.SetActive(true);
				}
			}, false);
		}

		public void OnClickStart() {
			Log.D("Click START!");
			SoundManager.Instance.PlaySE("se_select_button");

			Application.LoadLevel("ModeSelect");
		}

		public void OnClickFacebook() {
			Log.D("Click Facebook");
			SoundManager.Instance.PlaySE("se_select_button");
			NativePlugin.ShareFacebook("ジグザグにゃんぷーハマる #激ムズジグザグにゃんぷー", "http://share.example/game");
		}

		public void OnClickTwitter() {
			Log.D("Click Twitter");
			SoundManager.Instance.PlaySE("se_select_button");
			NativePlugin.ShareTwitter("ジグザグにゃんぷーハマる #激ムズジグザグにゃんぷー", "http://share.example/game");
		}

		/// <summary>
		/// Plays no select sound. It flips the saved flag, then updates the sprite, then starts or
		/// stops the title BGM to match the new value.
		/// </summary>
		public void OnClickSoundEnable() {
			Log.D("Click Sound");
			PlayerPrefsManager.SoundEnable = !PlayerPrefsManager.SoundEnable;
			SetSoundButtonState();

			if(PlayerPrefsManager.SoundEnable) {
				SoundManager.Instance.PlayBGM("bgm_others");
			} else {
				SoundManager.Instance.StopBGM();
			}
		}

		public void OnClickRanking() {
			Log.D("Click Ranking");
			SoundManager.Instance.PlaySE("se_select_button");
			NativePlugin.ShowRanking();
		}

		public void OnClickRemoveAD() {
			Log.D("Click Remove AD");
			SoundManager.Instance.PlaySE("se_select_button");
			NativePlugin.RemoveAD();
		}

		public void OnClickCampaign() {
			SoundManager.Instance.PlaySE("se_select_button");
			// Each click spawns a new copy of the dialog prefab.
			Instantiate(CampaignDialog);
		}

		public void OnClickDeveloper() {
			SoundManager.Instance.PlaySE("se_select_button");
			NativePlugin.OpenDeveloper();
		}

		void SetSoundButtonState() {
			var image = ButtonSound.GetComponent<Image>();
			if(PlayerPrefsManager.SoundEnable) {
				image.sprite = SpriteButtonSoundOn;
			} else {
				image.sprite = SpriteButtonSoundOff;
			}
		}
	}
}
