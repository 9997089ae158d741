/*
 * One cell of the stage grid. GUIController calls SetStage to give it a number and to pick its
 * locked, cleared or campaign look. A click stores the stage in GameManager and, in debug builds,
 * also stores a speed taken from GUIController's input field. It then loads Tutorial until
 * ShowedTutorial is set, and Game after that. SetStage relies on the button and image cached in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio.Campaign;
using Belravio.Util;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Scene.StageSelect {
	public class StageButton : MonoBehaviour {
		public Text TextStage;
		public GameObject ImageLock;
		public GameObject ImageType;
		public Sprite SpriteBackground;
		public Sprite SpriteBackgroundLock;
		public Sprite SpriteNormalLock;
		public Sprite SpriteNormalNotClear;
		public Sprite SpriteNormalClear;
		public Sprite SpriteCampaignLock;
		public Sprite SpriteCampaignNotClear;
		public Sprite SpriteCampaignClear;

		int stage;
		Button button;
		Image image;

		void Awake() {
			button = GetComponent<Button>();
			image = GetComponent<Image>();
			button.onClick.AddListener(this.OnClickButtonStage);
		}

		/// <summary>
		/// A stage is locked when its number exceeds maxStageEnable: with 12, stage 12 is open and
		/// 13 is locked. clearedStage is read at stage - 1 only for unlocked stages, so it needs
		/// entries up to the unlock limit.
		/// </summary>
		public void SetStage(int stage, int maxStageEnable, bool[] clearedStage) {
			this.stage =  stage;
			this.TextStage.text = stage.ToString();

			bool isLock = stage > maxStageEnable;
			var imageType = ImageType.GetComponent<Image>();

			if(isLock) {
				button.interactable = false;

				TextStage.color = new Color(0.6784314f, 0.6784314f, 0.6784314f);
				image.sprite = SpriteBackgroundLock;

				ImageLock.SetActive(true);

				if(IsCampaign()) {
					imageType.sprite = SpriteCampaignLock;
				} else {
					imageType.sprite = SpriteNormalLock;
				}

			} else {
				button.interactable = true;

				TextStage.color = Color.white;
				image.sprite = SpriteBackground;

				ImageLock.SetActive(false);

				if(clearedStage[stage - 1]) {
					// clear
					if(IsCampaign()) {
						imageType.sprite = SpriteCampaignClear;
					} else {
						imageType.sprite = SpriteNormalClear;
					}
				} else {
					// not clear
					if(IsCampaign()) {
						imageType.sprite = SpriteCampaignNotClear;
					} else {
						imageType.sprite = SpriteNormalNotClear;
					}
				}
			}

			// Resizes the icon to the pixel size of whichever sprite was just chosen.
			imageType.SetNativeSize();
		}

		void OnClickButtonStage() {
			Log.D("Click Stage: " + stage);
			SoundManager.Instance.PlaySE("se_select_button");

			GameManager.Instance.Stage = stage;

			if(Debug.isDebugBuild) {
				// Needs a scene object named "GUIController" that carries the stage-select
				// GUIController.
				var gui = GameObject.Find("GUIController").GetComponent<GUIController>();
				var inputField = gui.DebugInputSpeed.GetComponent<InputField>();

				// An empty field stores speed 0. Any other text goes to float.Parse, which throws
				// on text that is not a number.
				if(inputField.text == string.Empty) {
					GameManager.Instance.DebugSpeed = 0;
				} else {
					GameManager.Instance.DebugSpeed = float.Parse(inputField.text);
				}
			}

			// The tutorial is shown until its Start button sets ShowedTutorial.
			if(PlayerPrefsManager.ShowedTutorial) {
				Application.LoadLevel("Game");
			} else {
				Application.LoadLevel("Tutorial");
			}
		}

		/// <summary>
		/// Only multiples of 100 can count as campaign stages, so with 100 stage numbers this
		/// applies to stage 100 alone, and only while a campaign is running.
		/// </summary>
		bool IsCampaign() {
			return stage % 100 == 0 && CampaignManager.Instance.IsDuringCampaign();
		}
	}
}
