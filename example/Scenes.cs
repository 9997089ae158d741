/*
 * Registers a builder for each scene name with Engine and builds each scene's objects in code,
 * setting the scripts' public fields as the editor would. Script adds one component to a new
 * object and Fill gives its empty Sprite fields placeholders. Ui makes a sized and placed
 * RectTransform, which Image gives a placeholder sprite and Button turns into a button wired by
 * handler name. Row and Inactive then rearrange or hide what these return. All layout assumes a
 * canvas 1080 wide, whose height comes from CanvasHeight.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using ZigZagNyampoo.Dialog;
using ZigZagNyampoo.GUI;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Scene.Game;
using ZigZagNyampoo.Scene.Game.Dialog;
using ZigZagNyampoo.Scene.StageSelect;
using Clear = ZigZagNyampoo.Scene.Clear;
using Game = ZigZagNyampoo.Scene.Game;
using ModeSelect = ZigZagNyampoo.Scene.ModeSelect;
using StageSelect = ZigZagNyampoo.Scene.StageSelect;
using Top = ZigZagNyampoo.Scene.Top;
using Tutorial = ZigZagNyampoo.Scene.Tutorial;

namespace Example
{
	/// <summary>
	/// Each scene's objects, named after the fields that hold them, and wired as the editor
	/// would. Sprites and clips are blank placeholders named after what they show.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>
		/// These names are what Engine.Load and Application.LoadLevel take; Host.Start loads Top.
		/// </summary>
		public static void Register()
		{
			Engine.Register("Top", BuildTop);
			Engine.Register("ModeSelect", BuildModeSelect);
			Engine.Register("StageSelect", BuildStageSelect);
			Engine.Register("Tutorial", BuildTutorial);
			Engine.Register("Clear", BuildClear);
			Engine.Register("Game", BuildGame);
			Engine.Register("TestPlayer", BuildTestPlayer);
		}

		/// <summary>
		/// The UI is laid out 1080 wide, so its height follows the screen's aspect.
		/// </summary>
		static float CanvasHeight { get { return 1080f * Screen.height / Screen.width; } }

		static void BuildTop()
		{
			var sound = Script<SoundManager>("SoundManager");
			// Clips gathers the Sound constants whose names start with BGM or SE.
			sound.BGM = Clips("BGM");
			sound.SE = Clips("SE");

			var gui = Script<Top.GUIController>("GUIController");
			var game = Script<Top.GameController>("GameController");
			var callback = Script<Top.NativeCallback>("NativeCallback");
			Script<Top.InputController>("InputController");
			// A 170-tall banner centred at -CanvasHeight/2 + 85 has its bottom edge on the
			// canvas's bottom; at CanvasHeight 1920 it spans y -960 to -790.
			game.NendAD = Ui("NendAdBanner", null, 1080, 170, 0, -CanvasHeight / 2 + 85).AddComponent<NendAdBanner>();
			Image(game.NendAD.gameObject, "AdBanner");

			var column = Ui("Container", null, 1080, CanvasHeight);
			column.AddComponent<Container>();
			var justification = column.AddComponent<Justification>();
			justification.Container = column;
			gui.ButtonSound = Button("ButtonSound", column, gui, "OnClickSoundEnable");
			// One button object is shared by three fields on three scripts.
			gui.ButtonAD = game.ButtonRemoveAD = callback.ButtonAD = Button("ButtonRemoveAD", column, gui, "OnClickRemoveAD");
			gui.ButtonCampaign = Inactive(Button("ButtonCampaign", column, gui, "OnClickCampaign"));
			// Row moves its items into a new row under the column, so buttons made here with a
			// null parent, as well as the sound, remove-ad and campaign buttons, end up in rows.
			justification.UI = new[] {
				Button("ButtonStart", column, gui, "OnClickStart"),
				Button("ButtonRanking", column, gui, "OnClickRanking"),
				Row(column, Button("ButtonFacebook", null, gui, "OnClickFacebook"), Button("ButtonTwitter", null, gui, "OnClickTwitter"), gui.ButtonSound),
				Row(column, gui.ButtonAD, Button("ButtonDeveloper", null, gui, "OnClickDeveloper"), gui.ButtonCampaign)
			};
			// The four entries are stacked 200 apart, at y 300, 100, -100 and -300.
			for (int i = 0; i < justification.UI.Length; i++) {
				((RectTransform)justification.UI[i].transform).anchoredPosition = new Vector2(0, 300 - 200 * i);
			}
			gui.CampaignDialog = CampaignDialogPrefab();
			// The callback is given the top GameController through its lowercase field.
			callback.gameController = game;
		}

		static void BuildModeSelect()
		{
			var gui = Script<ModeSelect.GUIController>("GUIController");
			Script<ModeSelect.InputController>("InputController");
			// NativeCallback is given the GUIController's object rather than the component.
			Script<ModeSelect.NativeCallback>("NativeCallback").ObjectGUIController = gui.gameObject;
			Button("ButtonNormal", null, gui, "OnClickNormal");
			gui.ButtonHard = Button("ButtonHard", null, gui, "OnClickHard");
			gui.ButtonVeryHard = Button("ButtonVeryHard", null, gui, "OnClickVeryHard");
			gui.ButtonSuperHard = Button("ButtonSuperHard", null, gui, "OnClickSuperHard");
			// The New image is a child of the SuperHard button.
			gui.ImageNewSuperHard = Image(Ui("ImageNewSuperHard", gui.ButtonSuperHard), "New");
			gui.ButtonDebugAllEnable = Inactive(Button("ButtonDebugAllEnable", null, gui, "OnClickDebugModeEnable"));
			Button("ButtonBack", null, gui, "OnClickBack");
		}

		static void BuildStageSelect()
		{
			var gui = Script<StageSelect.GUIController>("GUIController");
			Script<StageSelect.InputController>("InputController");
			// The stage grid's container is the canvas height less 700.
			gui.StageButtonContainer = Ui("StageButtonContainer", null, 1000, CanvasHeight - 700);
			gui.StageButtons = new StageButton[25];
			for (int i = 0; i < 25; i++) {
				// This makes a 5 by 5 grid 200 apart: i = 7 gives StageButton8 at x 0 and y 200,
				// and i = 24 gives x 400 and y -400.
				var go = Ui("StageButton" + (i + 1), gui.StageButtonContainer, 180, 180, 200 * (i % 5) - 400, 400 - 200 * (i / 5));
				Image(go, "Background");
				go.AddComponent<Button>();
				// Fill runs on StageButton, so any empty Sprite fields it has get placeholders
				// named after them.
				var stage = Fill(go.AddComponent<StageButton>());
				stage.TextStage = Ui("TextStage", go).AddComponent<Text>();
				stage.ImageLock = Image(Ui("ImageLock", go), "Lock");
				stage.ImageType = Image(Ui("ImageType", go), "Type");
				gui.StageButtons[i] = stage;
			}
			gui.PagingContainer = Ui("PagingContainer", null, 1000, 120);
			gui.ButtonPrev = Button("ButtonPrev", gui.PagingContainer, gui, "OnClickPrev");
			gui.ButtonNext = Button("ButtonNext", gui.PagingContainer, gui, "OnClickNext");
			gui.PagingDots = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				gui.PagingDots[i] = Image(Ui("PagingDot" + (i + 1), gui.PagingContainer), "Dot");
			}
			gui.ButtonDebugUnlock = Button("ButtonDebugUnlock", null, gui, "OnClickDebugUnlock");
			// Unlike the debug unlock button, the debug speed field stays active.
			gui.DebugInputSpeed = Ui("DebugInputSpeed", null);
			gui.DebugInputSpeed.AddComponent<InputField>();
			Button("ButtonBack", null, gui, "OnClickBack");
		}

		static void BuildTutorial()
		{
			var gui = Script<Tutorial.GUIController>("GUIController");
			Script<Tutorial.InputController>("InputController");
			gui.Contents = Ui("Contents", null, 1080, CanvasHeight);
			Button("ButtonStart", gui.Contents, gui, "OnClickStart");
		}

		static void BuildClear()
		{
			var gui = Script<Clear.GUIController>("GUIController");
			// The overlay covers the whole canvas, and the Clear scene's buttons and images are
			// its children.
			gui.PanelOverlay = Image(Ui("PanelOverlay", null, 1080, CanvasHeight), "Clear");
			gui.ButtonNext = Button("ButtonNext", gui.PanelOverlay, gui, "OnClickNext");
			Button("ButtonTop", gui.PanelOverlay, gui, "OnClickTop");
			Button("ButtonFacebook", gui.PanelOverlay, gui, "OnClickFacebook");
			Button("ButtonTwitter", gui.PanelOverlay, gui, "OnClickTwitter");
			gui.ButtonCampaign = Inactive(Button("ButtonCampaign", gui.PanelOverlay, gui, "OnClickCampaign"));
			// The last-stage image starts hidden.
			gui.ImageLastStage = Inactive(Image(Ui("ImageLastStage", gui.PanelOverlay), "LastStage"));
			gui.CampaignDialog = CampaignDialogPrefab();
		}

		static GameObject CampaignDialogPrefab()
		{
			var root = Ui("CampaignDialog", null, 1080, CanvasHeight);
			var dialog = root.AddComponent<CampaignDialog>();
			dialog.PanelOverlay = Image(Ui("PanelOverlay", root, 1000, 1400), "CampaignDialog");
			dialog.ScrollViewText = Ui("ScrollViewText", dialog.PanelOverlay, 900, 900, 0, 0);
			dialog.CampaignText = Ui("CampaignText", dialog.ScrollViewText, 900, 900).AddComponent<Text>();
			// The 20-wide scrollbar centred at x 440 spans x 430 to 450, along the right edge of
			// the 900-wide text view.
			dialog.ScrollBarText = Ui("ScrollBarText", dialog.PanelOverlay, 20, 900, 440, 0);
			// Apply starts hidden, while Close is always active.
			dialog.ButtonApply = Inactive(Button("ButtonApply", dialog.PanelOverlay, dialog, "OnClickApply"));
			Button("ButtonClose", dialog.PanelOverlay, dialog, "OnClickClose");
			// The progress dialog is a separate prefab held by the campaign dialog.
			dialog.ProgressDialogPrefab = Engine.Prefab(Image(Ui("ProgressDialog", null, 600, 300), "Progress"));
			return Engine.Prefab(root);
		}

		static T Script<T>(string name) where T : Component
		{
			// Fill reads the fields of the type argument T, which here is the concrete component
			// type.
			return Fill(new GameObject(name).AddComponent<T>());
		}

		/// <summary>
		/// A placeholder for each empty Sprite field, named after the field.
		/// </summary>
		static T Fill<T>(T script) where T : Component
		{
			// Only public instance fields typed exactly Sprite are checked, and only null ones are
			// set.
			foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (field.FieldType == typeof(Sprite) && field.GetValue(script) == null) {
					// Every occurrence of Sprite is dropped from the field name, so SpriteLock and
					// LockSprite both give a sprite named Lock.
					field.SetValue(script, new Sprite { name = field.Name.Replace("Sprite", "") });
				}
			}
			return script;
		}

		/// <summary>
		/// A clip for each name in Sound whose constant starts with the prefix.
		/// </summary>
		static AudioClip[] Clips(string prefix)
		{
			var clips = new List<AudioClip>();
			// GetFields with no flags returns the public fields of Sound, static ones included,
			// which GetValue(null) can read.
			foreach (var field in typeof(Sound).GetFields()) {
				if (field.Name.StartsWith(prefix)) {
					// Each matching field must hold a string, which becomes the clip's name; every
					// clip is 1 second long.
					clips.Add(new AudioClip((string)field.GetValue(null), 1));
				}
			}
			return clips.ToArray();
		}

		static GameObject Ui(string name, GameObject parent, float width = 100, float height = 100, float x = 0, float y = 0)
		{
			var go = new GameObject(name, typeof(RectTransform));
			var rect = (RectTransform)go.transform;
			// Size and position are set before parenting; a null parent leaves the object at the
			// root.
			rect.sizeDelta = new Vector2(width, height);
			rect.anchoredPosition = new Vector2(x, y);
			if (parent != null) {
				go.transform.parent = parent.transform;
			}
			return go;
		}

		static GameObject Image(GameObject go, string sprite)
		{
			go.AddComponent<Image>().sprite = new Sprite { name = sprite };
			return go;
		}

		/// <summary>
		/// A button named after its field or handler, wired to the handler as the editor would.
		/// </summary>
		static GameObject Button(string name, GameObject parent, Component target, string handler)
		{
			// Every button is 600 by 150, with a sprite named after it minus Button, so
			// ButtonStart shows Start.
			var go = Image(Ui(name, parent, 600, 150), name.Replace("Button", ""));
			// The handler is stored by name with its target component and called through Engine
			// when the button is clicked.
			go.AddComponent<Button>().onClick.AddPersistentListener(target, handler);
			return go;
		}

		/// <summary>
		/// Lays the items side by side in a row of the column.
		/// </summary>
		static GameObject Row(GameObject column, params GameObject[] items)
		{
			var row = Ui("Row", column, 1080, 150);
			for (int i = 0; i < items.Length; i++) {
				// Each item is resized to 300 by 150 and placed at x 340 × (i − 1), so three items
				// sit at -340, 0 and 340.
				items[i].transform.parent = row.transform;
				((RectTransform)items[i].transform).sizeDelta = new Vector2(300, 150);
				((RectTransform)items[i].transform).anchoredPosition = new Vector2(340 * (i - 1), 0);
			}
			return row;
		}

		static GameObject Inactive(GameObject go)
		{
			// The object is returned, so it can be hidden inline where it is assigned.
			go.SetActive(false);
			return go;
		}
	}
}
