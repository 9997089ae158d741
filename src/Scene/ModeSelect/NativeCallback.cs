/*
 * Handles messages from native code by refreshing the Hard button through GUIController. An unlock
 * is saved to PlayerPrefsManager before the refresh, so SetHardModeState sees the new state.
 */
using UnityEngine;
using Belravio.Util;
using LitJson;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Scene.ModeSelect
{
	//ネイティブ側から呼ばれるクラス
	public class NativeCallback : MonoBehaviour {

		public GameObject ObjectGUIController;

		//ハードモードのアンロック完了を受け取る
		void CompleteUnlockHard( string str )
		{
			Debug.Log( "CompleteUnlockHard" );

			//ハードモードを解除する
			PlayerPrefsManager.UnlockHardMode = true;

			//ハードモードを解除したら、模式情報を更新し設定する
			ObjectGUIController.GetComponent<GUIController>().SetHardModeState();
		}

		//iOSリリース状態の取得完了を受け取る
		void ComoleteIOSRelease( string str )
		{
			GUIController gui = ObjectGUIController.GetComponent<GUIController>();

			//iOSリリース中かを取得したら、ハードモードの模式情報を更新し設定する
			gui.SetHardModeState();
		}
	}
}
