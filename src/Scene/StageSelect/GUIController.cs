/*
 * Builds and drives the stage-select grid of 25 buttons over MaxPage pages, for the game mode held
 * by GameManager. Start shows the debug unlock button and speed field only in debug builds, then
 * lays the grid out, then paints the paging controls and stage numbers. Prev and Next change the
 * shared currentPage and repaint in that same order. The unlock limit and cleared flags come from
 * PlayerPrefsManager values for the current mode, and each StageButton turns them into its own
 * look.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Belravio.Util;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Scene.StageSelect {
	public class GUIController : MonoBehaviour {
		/// <summary>
		/// Together with MaxStagePerPage this gives 4 × 25 = 100 stage numbers, so page 3 holds
		/// stages 51 to 75.
		/// </summary>
		const int MaxPage = 4;
		const int MaxStagePerPage = 25;

		public GameObject StageButtonContainer;
		public GameObject PagingContainer;
		/// <summary>
		/// Read in array order as row-major 5×5: SetUIPosition indexes up to 24 and SetStageButton
		/// numbers the buttons in this order.
		/// </summary>
		public StageButton[] StageButtons;
		public GameObject ButtonPrev;
		public GameObject ButtonNext;
		/// <summary>
		/// Indexed by currentPage - 1, so it needs at least MaxPage entries.
		/// </summary>
		public GameObject[] PagingDots;
		public GameObject ButtonDebugUnlock;
		public Sprite SpriteButtonPrev;
		public Sprite SpriteButtonPrevDisable;
		public Sprite SpriteButtonNext;
		public Sprite SpriteButtonNextDisable;
		public Sprite SpriteDot;
		public Sprite SpriteDotSelect;
		public GameObject DebugInputSpeed;

		/// <summary>
		/// 1-based; SetPagingButton disables Prev on page 1 and Next on MaxPage, which keeps it
		/// within 1..MaxPage.
		/// </summary>
		int currentPage = 1;

		void Start() {
			if (Debug.isDebugBuild) {
				ButtonDebugUnlock.SetActive(true);
				DebugInputSpeed.SetActive(true);
			} else {
				ButtonDebugUnlock.SetActive(false);
				DebugInputSpeed.SetActive(false);
			}

			SetUIPosition();
			SetPagingButton();
			SetStageButton();
		}

		public void OnClickBack() {
			Log.D("Click Back");
			SoundManager.Instance.PlaySE("se_select_button");

			Application.LoadLevel("ModeSelect");
		}

		public void OnClickPrev() {
			Log.D("Click Prev");
			SoundManager.Instance.PlaySE("se_select_button");

			currentPage--;
			SetPagingButton();
			SetStageButton();
		}

		public void OnClickNext() {
			Log.D("Click Next");
			SoundManager.Instance.PlaySE("se_select_button");

			currentPage++;
			SetPagingButton();
			SetStageButton();
		}

		void SetStageButton() {
			// Starts one below the page's first stage because the loop increments before use: page
			// 2 gives 25, so the buttons receive 26 to 50.
			int stageIndex = (currentPage - 1) * MaxStagePerPage;
			int maxEnableStage = GetMaxStageEnable();
			bool[] clearedStage = GetClearedStage();

			foreach(var button in StageButtons) {
				stageIndex++;
				button.SetStage(stageIndex, maxEnableStage, clearedStage);
			}
		}

		void SetPagingButton() {
			Button buttonPrev = ButtonPrev.GetComponent<Button>();
			Button buttonNext = ButtonNext.GetComponent<Button>();
			Image imagePrev = ButtonPrev.GetComponent<Image>();
			Image imageNext = ButtonNext.GetComponent<Image>();

			buttonPrev.interactable = true;
			buttonNext.interactable = true;

			// On page 1 only Prev is disabled and on MaxPage only Next; any other page leaves both
			// enabled.
			if(currentPage == 1) {
				buttonPrev.interactable = false;
			} else if(currentPage == MaxPage) {
				buttonNext.interactable = false;
			}

			// Sprites follow the interactable flags set above, so an arrow's look always matches
			// whether it can be pressed.
			if(buttonPrev.interactable) {
				imagePrev.sprite = SpriteButtonPrev;
			} else {
				imagePrev.sprite = SpriteButtonPrevDisable;
			}

			if(buttonNext.interactable) {
				imageNext.sprite = SpriteButtonNext;
			} else {
				imageNext.sprite = SpriteButtonNextDisable;
			}

			// Every dot is reset first so that only the current page's dot keeps the selected
			// sprite.
			foreach(var dot in PagingDots) {
				Image imageDot = dot.GetComponent<Image>();
				imageDot.sprite = SpriteDot;
			}

			var pageDot = PagingDots[currentPage - 1];
			pageDot.GetComponent<Image>().sprite = SpriteDotSelect;
		}

		int GetMaxStageEnable() {
			switch(GameManager.Instance.Mode) {
				case GameMode.Normal:
					return PlayerPrefsManager.MaxStageEnableNormal;
				case GameMode.Hard:
					return PlayerPrefsManager.MaxStageEnableHard;
				case GameMode.VeryHard:
					return PlayerPrefsManager.MaxStageEnableVeryHard;
				case GameMode.SuperHard:
					return PlayerPrefsManager.MaxStageEnableSuperHard;
			}

			// Returning -1 makes every stage number (1 or more) greater than the limit, so
			// StageButton locks them all.
			Log.E("Invalid Game mode");
			return -1;
		}

		bool[] GetClearedStage() {
			switch(GameManager.Instance.Mode) {
				case GameMode.Normal:
					return PlayerPrefsManager.ClearedStageNormal;
				case GameMode.Hard:
					return PlayerPrefsManager.ClearedStageHard;
				case GameMode.VeryHard:
					return PlayerPrefsManager.ClearedStageVeryHard;
				case GameMode.SuperHard:
					return PlayerPrefsManager.ClearedStageSuperHard;
			}

			// Throws instead of returning an empty array, because StageButton indexes the result
			// for unlocked stages.
			throw new Exception("Invalid Game mode");
		}

		/// <summary>
		/// 100 equals MaxPage × MaxStagePerPage, so every stage unlocks. Reloading the scene
		/// rebuilds the grid from the new value and starts again on page 1. A mode outside the four
		/// cases changes nothing.
		/// </summary>
		public void OnClickDebugUnlock() {
			switch(GameManager.Instance.Mode) {
				case GameMode.Normal:
					PlayerPrefsManager.MaxStageEnableNormal = 100;
					break;
				case GameMode.Hard:
					PlayerPrefsManager.MaxStageEnableHard = 100;
					break;
				case GameMode.VeryHard:
					PlayerPrefsManager.MaxStageEnableVeryHard = 100;
					break;
				case GameMode.SuperHard:
					PlayerPrefsManager.MaxStageEnableSuperHard = 100;
					break;
			}

			Application.LoadLevel("StageSelect");
		}

		void SetUIPosition() {
			// Base gap above the paging row; grows when the container is taller than 1000.
			float PagingContainerTopPadding = 270;

			var stageButtonContainerRect = StageButtonContainer.GetComponent<RectTransform>();
			// Caps the grid container at 1000 high, centred, and adds half of the extra height to
			// the padding: 1200 gives 270 + 100 = 370.
			if(stageButtonContainerRect.rect.height > 1000) {
				PagingContainerTopPadding += (stageButtonContainerRect.rect.height - 1000) * 0.5f;

				stageButtonContainerRect.anchorMin = new Vector2(0.5f, 0.5f);
				stageButtonContainerRect.anchorMax = new Vector2(0.5f, 0.5f);
				stageButtonContainerRect.sizeDelta = new Vector2(stageButtonContainerRect.rect.width, 1000);
			}

			// For each column, the top button (index column) and bottom button (index column + 20)
			// fix the ends. The three between are spaced evenly and keep their own x. With head y
			// 400 and tail -400, step is -200, giving 400, 200, 0, -200 and -400.
			for(int column = 0; column < 5; column++) {
				var columnHead = StageButtons[column].GetComponent<RectTransform>();
				int numberInColumn = 5;

				var columnTail = StageButtons[column + numberInColumn * (numberInColumn - 1)].GetComponent<RectTransform>(); 

				var headPos = GetCenterRectPosition(columnHead).y;
				var tailPos = GetCenterRectPosition(columnTail).y;

				var step = (tailPos - headPos) / (numberInColumn - 1);

				for(int row = 0; row < numberInColumn; row++) {
					int i = (numberInColumn * row) + column;
					var rect = StageButtons[i].GetComponent<RectTransform>();

					var posX = GetCenterRectPosition(rect).x;
					var posY = step * row + headPos;
					SetCenterRectPosition(rect, new Vector2(posX, posY));
				}
			}

			var pagingContainerRect = PagingContainer.GetComponent<RectTransform>();
			// Places the paging row below the grid: a 900-high container with padding 270 gives y
			// = -(900 + 270 + 30) = -1200.
			pagingContainerRect.anchoredPosition = new Vector2(
				pagingContainerRect.anchoredPosition.x,
				(stageButtonContainerRect.rect.height + PagingContainerTopPadding + 30) * -1
			);
		}

		/// <summary>
		/// Turns a pivot-based localPosition into the rect's centre. With pivot y 1 and height 100,
		/// centre y = y - 50. SetCenterRectPosition below is the exact inverse.
		/// </summary>
		Vector2 GetCenterRectPosition(RectTransform rect) {
			float centerX = rect.localPosition.x + (0.5f - rect.pivot.x) * rect.sizeDelta.x;
			float centerY = rect.localPosition.y + (0.5f - rect.pivot.y) * rect.sizeDelta.y;
			return new Vector2(centerX, centerY);
		}

		void SetCenterRectPosition(RectTransform rect, Vector2 pos) {
			float posX = pos.x + (rect.pivot.x - 0.5f) * rect.sizeDelta.x;
			float posY = pos.y + (rect.pivot.y - 0.5f) * rect.sizeDelta.y;
			rect.localPosition = new Vector2(posX, posY);
		}
	}
}
