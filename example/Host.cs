using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Does the engine's part: builds the scenes, runs the frames and turns typed commands into
	/// input.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Frames of a wait run in real time; tests turn it off.
		/// </summary>
		public static bool Paced = true;

		public static void Start()
		{
			Scenes.Register();
			Engine.Reset();
			Engine.Load("Top");
		}

		public static void Run(string line)
		{
			var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				return;
			}
			var argument = words.Length > 1 ? words[1] : "";
			if (words[0] == "click" || words[0] == "type") {
				// The screen is drawn, and a new scene started, before the user can touch it.
				Engine.Frame();
			}
			switch (words[0]) {
				case "click":
					var button = Find<Button>(argument);
					if (button == null) {
						Console.WriteLine("no button " + argument);
					} else if (button.interactable) {
						button.onClick.Invoke();
					}
					break;
				case "type":
					var field = Find<InputField>(argument);
					if (field != null) {
						field.text = words.Length > 2 ? words[2] : "";
					}
					break;
				case "tap":
					Input.Tap();
					break;
				case "back":
					Input.Press(KeyCode.Escape);
					break;
				case "axis":
					Input.SetAxis("Horizontal", Number(argument));
					Input.SetAxis("Vertical", Number(words.Length > 2 ? words[2] : "0"));
					break;
				case "wait":
					Frames(Math.Max(1, (int)Math.Round(Number(argument) / Engine.Step)));
					return;
				case "ok":
					if (!AndroidJavaClass.Answer()) {
						Console.WriteLine("no question is open");
					}
					break;
				case "pause":
					Engine.Broadcast("OnApplicationPause", true);
					break;
				case "screen":
					Engine.Frame();
					PrintScreen();
					return;
				case "load":
					Application.LoadLevel(argument);
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					return;
			}
			Engine.Frame();
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The component of the active object of that name, if it has one.
		/// </summary>
		public static T Find<T>(string name)
		{
			var go = GameObject.Find(name);
			return go == null ? default(T) : go.GetComponent<T>();
		}

		static void Frames(int count)
		{
			var clock = Stopwatch.StartNew();
			for (int i = 1; i <= count && !Engine.QuitRequested; i++) {
				Engine.Frame();
				var ahead = i * Engine.Step * 1000 - clock.ElapsedMilliseconds;
				if (Paced && ahead > 0) {
					Thread.Sleep((int)ahead);
				}
			}
		}

		/// <summary>
		/// Each active UI object and camera of the scene: text, sprite, whether it can be pressed,
		/// position and size.
		/// </summary>
		static void PrintScreen()
		{
			Console.WriteLine("screen " + Screen.width + "x" + Screen.height + ":");
			foreach (var t in Engine.FindAll<Transform>()) {
				var go = t.gameObject;
				var parts = new List<string>();
				var text = go.GetComponent<Text>();
				if (text != null) {
					parts.Add("\"" + text.text + "\"");
				}
				var image = go.GetComponent<Image>();
				if (image != null) {
					parts.Add("sprite " + (image.sprite == null ? "none" : image.sprite.name));
				}
				var input = go.GetComponent<InputField>();
				if (input != null) {
					parts.Add("input \"" + input.text + "\"");
				}
				var button = go.GetComponent<Button>();
				if (button != null) {
					parts.Add(button.interactable ? "pressable" : "disabled");
				}
				var camera = go.GetComponent<Camera>();
				if (camera != null) {
					parts.Add("camera " + camera.rect);
				}
				var body = go.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic) {
					parts.Add("body at " + t.position);
				}
				var rect = t as RectTransform;
				if (rect != null) {
					parts.Add("at " + rect.anchoredPosition + " size " + rect.sizeDelta);
				}
				if (parts.Count > 0) {
					Console.WriteLine("  " + go.name + ": " + string.Join(", ", parts));
				}
			}
		}
	}
}
