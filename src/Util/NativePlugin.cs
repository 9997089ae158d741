using UnityEngine;
using System.Runtime.InteropServices;
using Kayac.Lobi.SDK;

namespace ZigZagNyampoo.Util {
	public static class NativePlugin {
		const string JavaClassName = "com.taldanor.zigzagnyampoo.lib.NativePlugin";

		#region iOS Plugin Methods
		[DllImport("__Internal")]
		static extern void _shareFacebook(string message, string url);

		[DllImport("__Internal")]
		static extern void _shareTwitter(string message, string url);

		[DllImport("__Internal")]
		static extern void _showUnlockHardDialog(string message, string url);

		[DllImport("__Internal")]
		static extern void _showAlertDialog(string message, string url);

		[DllImport("__Internal")]
		static extern void _showResultAD();

		[DllImport("__Internal")]
		static extern void _removeAD(string message, string url);

		[DllImport("__Internal")]
		static extern void _openDeveloper();
		#endregion

		public static void ShareFacebook(string message, string url) {
			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("shareFacebook", message, url);
			}
			#endif
		}

		public static void ShareTwitter(string message, string url) {
			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("shareTwitter", message, url);
			}
			#endif
		}

		public static void ShowRanking() {
			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			LobiRankingBridge.PresentRanking();
			#elif UNITY_IPHONE
			LobiRankingBridge.PresentRanking();
			#endif
		}

		public static void ShowUnlockHardDialog() {
			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("showUnlocHardDialog", "ジグザグにゃんぷーハマってる！ちょいムズに挑戦 #激ムズジグザグにゃんぷー" , "http://share.example/game");
			}
			#endif
		}

		public static void ShowAlertDialog(string title, string message) {
			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("showAlertDialog", title, message);
			}
			#endif
		}

		public static void ShowQuitDialog() {
			#if UNITY_EDITOR
			Application.Quit();
			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("showQuitDialog");
			}
			#endif
		}

		public static void ShowResultAD() {
			if(ZigZagNyampoo.Manager.PlayerPrefsManager.RemovedAD) return;

			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("showResultAD");
			}
			#endif
		}

		public static void RemoveAD() {
			#if UNITY_EDITOR

			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("removeAD", "ジグザグにゃんぷーハマる #激ムズジグザグにゃんぷー", "http://share.example/game");
			}
			#endif
		}

		public static void OpenDeveloper() {
			#if UNITY_EDITOR
			#elif UNITY_ANDROID
			using(AndroidJavaClass cls = new AndroidJavaClass(JavaClassName)) {
				cls.CallStatic("openDeveloper");
			}
			#endif
		}
	}
}
