/*
 * Walks the title, mode select, stage select and clear screens with clicks, the back key and debug
 * buttons, checking sprites, sizes, saved settings and what the speaker, phone, ad and ranking
 * output prints. Each test starts from empty saved progress. Some set PlayerPrefsManager values
 * directly and then load a screen to reach locked or unlocked states.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Host;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Util;

namespace Tests
{
	public class MenuTests : HostTest
	{
		[Fact]
		public void TheSoundButtonShowsSavesAndSwitchesTheSetting()
		{
			Run("screen");
			Assert.Contains("[speaker] play bgm_others (loop)", Printed());
			Assert.Equal("ButtonSoundOn", Sprite("ButtonSound"));

			Run("click ButtonSound");
			Assert.False(PlayerPrefsManager.SoundEnable);
			Assert.Equal("ButtonSoundOff", Sprite("ButtonSound"));
			Assert.Contains("[speaker] stop bgm_others", Printed());

			// Reloading the title shows that the sound setting was saved.
			Run("load Top", "screen");
			Assert.Equal("ButtonSoundOff", Sprite("ButtonSound"));
			Run("click ButtonSound");
			Assert.True(PlayerPrefsManager.SoundEnable);
			Assert.Equal("ButtonSoundOn", Sprite("ButtonSound"));
			Assert.Contains("[speaker] play bgm_others (loop)", Printed());
		}

		[Fact]
		public void TheTitleSharesRanksAsksTheStoreAndQuitsOnOk()
		{
			Run("click ButtonFacebook", "click ButtonTwitter", "click ButtonRanking", "click ButtonDeveloper", "click ButtonRemoveAD");
			var printed = Printed();
			Assert.Contains("[phone] shareFacebook(ジグザグにゃんぷーハマる #激ムズジグザグにゃんぷー, http://share.example/game)", printed);
			Assert.Contains("[phone] shareTwitter(ジグザグにゃんぷーハマる #激ムズジグザグにゃんぷー, http://share.example/game)", printed);
			Assert.Contains("[lobi] rankings:", printed);
			Assert.Contains("[phone] openDeveloper()", printed);
			// The store is asked for ad removal and prints that nothing is paid.
			Assert.Contains("[phone] store: not paid", printed);
			Run("screen");
			Assert.NotNull(GameObject.Find("NendAdBanner"));
			Assert.NotNull(GameObject.Find("ButtonRemoveAD"));

			Run("back");
			// The back key only asks first, and the quit is requested on ok.
			Assert.Contains("[phone] showQuitDialog()", Printed());
			Assert.False(Engine.QuitRequested);
			Run("ok");
			Assert.True(Engine.QuitRequested);

			// With ads removed, the title has no banner or remove button, and ShowResultAD prints
			// nothing.
			PlayerPrefsManager.RemovedAD = true;
			Run("load Top", "screen");
			Assert.Contains("[ad] banner removed", Printed());
			Assert.Null(GameObject.Find("NendAdBanner"));
			Assert.Null(GameObject.Find("ButtonRemoveAD"));
			NativePlugin.ShowResultAD();
			Assert.DoesNotContain("showResultAD", Printed());

			Run("click ButtonStart");
			Assert.NotNull(GameObject.Find("ButtonNormal"));
		}

		[Fact]
		public void ModeSelectLocksFromProgressAndUnlocksHardByTheShare()
		{
			Run("click ButtonStart", "screen");
			Assert.Equal("ButtonHardLock", Sprite("ButtonHard"));
			// The locked hard button is 637 × 150 and becomes 590 wide once unlocked.
			Assert.Equal(new Vector2(637, 150), Rect("ButtonHard").sizeDelta);
			Assert.Equal("ButtonVeryHardLock", Sprite("ButtonVeryHard"));
			Assert.NotNull(GameObject.Find("ImageNewSuperHard"));

			// Locked modes show an alert with their unlock condition, and hard first asks for the
			// share, staying on mode select until ok.
			Run("click ButtonVeryHard", "click ButtonSuperHard");
			Assert.Contains("[phone] showAlertDialog(ロック解放条件, ちょいムズを20ステージ", Printed());
			Run("click ButtonHard");
			Assert.Contains("[phone] showUnlocHardDialog(", Printed());
			Assert.NotNull(GameObject.Find("ButtonNormal"));
			Run("ok");
			Assert.True(PlayerPrefsManager.UnlockHardMode);
			Assert.Equal("ButtonHard", Sprite("ButtonHard"));
			Assert.Equal(590, Rect("ButtonHard").sizeDelta.x);
			Run("click ButtonHard");
			Assert.Equal(GameMode.Hard, GameManager.Instance.Mode);
			Assert.NotNull(GameObject.Find("ButtonPrev"));

			// Twenty hard clears open very hard, and PlayedNewModeSuperHard hides the New image,
			// but super hard stays locked until ButtonDebugAllEnable.
			PlayerPrefsManager.ClearedStageCountHard = 20;
			PlayerPrefsManager.PlayedNewModeSuperHard = true;
			Run("back", "click ButtonVeryHard");
			Assert.Equal(GameMode.VeryHard, GameManager.Instance.Mode);
			Run("back", "screen");
			Assert.Null(GameObject.Find("ImageNewSuperHard"));
			Assert.Equal("ButtonSuperHardLock", Sprite("ButtonSuperHard"));
			Run("click ButtonDebugAllEnable", "screen");
			Assert.Equal("ButtonSuperHard", Sprite("ButtonSuperHard"));
			Run("click ButtonSuperHard");
			Assert.Equal(GameMode.SuperHard, GameManager.Instance.Mode);

			// From stage select, back goes to mode select and ButtonBack to the title, and back
			// from mode select also returns to the title.
			Run("back", "click ButtonBack");
			Assert.NotNull(GameObject.Find("ButtonStart"));
			Run("click ButtonStart", "back");
			Assert.NotNull(GameObject.Find("ButtonStart"));
		}

		[Fact]
		public void StageSelectPagesLocksAndOpensTheTutorialOnce()
		{
			// One cleared stage with 30 open, so on page two buttons 1 to 5, stages 26 to 30, can
			// be pressed and button 6, stage 31, is locked.
			PlayerPrefsManager.ClearedStageNormal = new[] { true };
			PlayerPrefsManager.MaxStageEnableNormal = 30;
			Run("click ButtonStart", "click ButtonNormal", "screen");
			Assert.Equal("NormalClear", StageImage(1, "ImageType"));
			Assert.Equal("NormalNotClear", StageImage(2, "ImageType"));
			Assert.False(Find<Button>("ButtonPrev").interactable);
			Assert.Equal("ButtonPrevDisable", Sprite("ButtonPrev"));
			Assert.Equal("DotSelect", Sprite("PagingDot1"));

			Run("click ButtonNext");
			Assert.Equal("26", Stage(1).transform.FindChild("TextStage").GetComponent<Text>().text);
			Assert.True(Stage(5).GetComponent<Button>().interactable);
			Assert.False(Stage(6).GetComponent<Button>().interactable);
			Assert.Equal("Lock", StageImage(6, "ImageLock"));
			Assert.Equal("DotSelect", Sprite("PagingDot2"));
			Assert.Equal("Dot", Sprite("PagingDot1"));
			Run("click ButtonNext", "click ButtonNext");
			Assert.Equal("100", Stage(25).transform.FindChild("TextStage").GetComponent<Text>().text);
			// Stage 100 ends page four, so ButtonNext is disabled there, as ButtonPrev is on page
			// one.
			Assert.False(Find<Button>("ButtonNext").interactable);
			Assert.Equal("ButtonNextDisable", Sprite("ButtonNext"));

			Run("click ButtonDebugUnlock", "screen");
			// The debug unlock opens all 100 normal stages.
			Assert.Equal(100, PlayerPrefsManager.MaxStageEnableNormal);
			Run("type DebugInputSpeed 2.5", "click StageButton2");
			Assert.Equal(2, GameManager.Instance.Stage);
			Assert.Equal(2.5f, GameManager.Instance.DebugSpeed);
			// While the tutorial is unseen, picking a stage shows Contents instead of the course.
			Assert.NotNull(GameObject.Find("Contents"));
			Run("back", "click StageButton3");
			// Picking a stage without a typed speed leaves DebugSpeed at 0.
			Assert.Equal(0, GameManager.Instance.DebugSpeed);
			Assert.NotNull(GameObject.Find("Contents"));

			PlayerPrefsManager.ShowedTutorial = true;
			Run("back", "click StageButton3");
			// Once ShowedTutorial is set, a stage opens straight into the course.
			Assert.NotNull(GameObject.Find("FloorContainer"));
			Run("load StageSelect", "click ButtonBack");
			Assert.NotNull(GameObject.Find("ButtonNormal"));
			Run("click ButtonNormal", "back");
			Assert.NotNull(GameObject.Find("ButtonNormal"));
		}

		[Fact]
		public void TutorialStartIsSavedAndBackReturnsToStageSelect()
		{
			Run("click ButtonStart", "click ButtonNormal", "click StageButton1", "back");
			Assert.NotNull(GameObject.Find("ButtonPrev"));
			Run("click StageButton1");
			// ShowedTutorial is saved only by the tutorial's ButtonStart, not by opening it or
			// leaving with back.
			Assert.False(PlayerPrefsManager.ShowedTutorial);
			Run("click ButtonStart");
			Assert.True(PlayerPrefsManager.ShowedTutorial);
			Assert.NotNull(GameObject.Find("FloorContainer"));
		}

		[Fact]
		public void ClearPlaysTheSuccessSoundShowsTheAdAndGoesOn()
		{
			GameManager.Instance.Mode = GameMode.Hard;
			GameManager.Instance.Stage = 99;
			Run("load Clear", "screen");
			Assert.Contains("[speaker] play se_result_success", Printed());
			// The result ad is not shown at 0.9 s and is shown by 1.1 s.
			Run("wait 0.9");
			Assert.DoesNotContain("showResultAD", Printed());
			Run("wait 0.2");
			Assert.Contains("[phone] showResultAD()", Printed());

			Run("click ButtonFacebook", "click ButtonTwitter");
			var printed = Printed();
			Assert.Contains("shareFacebook(やった！٩( 'ω' )وちょいムズの99面をクリア！ #激ムズジグザグにゃんぷー, http://app.example/download)", printed);
			Assert.Contains("shareTwitter(やった！٩( 'ω' )وちょいムズの99面をクリア！", printed);

			Run("click ButtonNext");
			// ButtonNext moves from stage 99 to 100, and clearing stage 100 shows ImageLastStage
			// with no ButtonNext.
			Assert.Equal(100, GameManager.Instance.Stage);
			Assert.NotNull(GameObject.Find("FloorContainer"));
			Run("load Clear", "screen");
			Assert.Null(GameObject.Find("ButtonNext"));
			Assert.NotNull(GameObject.Find("ImageLastStage"));
			Run("click ButtonTop");
			Assert.NotNull(GameObject.Find("ButtonStart"));
		}

		[Fact]
		public void AnUnsupportedScreenIsLetterboxedAndATallColumnCapped()
		{
			// A 1080 × 2400 screen is taller than the 1080 × 1920 layout.
			Screen.height = 2400;
			Run("load Top", "screen");
			// The title's container stays 1920 tall.
			Assert.Equal(1920, Rect("Container").sizeDelta.y);
			Assert.Equal(180, Rect("ButtonStart").anchoredPosition.y);

			Run("load Game", "screen");
			// The cameras keep a band of height 0.8, so 0.8 × 2400 = 1920 pixels, with 0.1 × 2400
			// = 240 pixels left above and below.
			Assert.Equal(new Rect(0, 0.1f, 1, 0.8f).ToString(), Find<Camera>("GameCamera").rect.ToString());
			Assert.Equal(new Rect(0, 0.1f, 1, 0.8f).ToString(), Find<Camera>("SkyCamera").rect.ToString());
			Assert.Equal(1920, Rect("Container").sizeDelta.y, 3);
		}
	}
}
