/*
 * Drives the mode-select screen. On load, each harder mode's button shows an unlocked or locked
 * sprite based on saved progress. A click either stores the chosen mode in GameManager and loads
 * StageSelect, or shows how to unlock the mode. Hard opens when UnlockHardMode is set or
 * IOSRelease.IsReleased() is false; Very Hard needs 20 cleared Hard stages, and Super Hard needs
 * 20 cleared Very Hard stages. The same conditions appear in both the click handlers and the
 * Set*ModeState methods, so they must be changed together.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio.Util;
using Belravio.iOSRelease;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Util;

namespace ZigZagNyampoo.Scene.ModeSelect
{
	public class GUIController : MonoBehaviour {

		// debug
		public GameObject ButtonDebugAllEnable;

		public GameObject ButtonHard;
		public GameObject ButtonVeryHard;
		public GameObject ButtonSuperHard;

		public Sprite SpriteButtonHardLock;
		public Sprite SpriteButtonHard;
		public Sprite SpriteButtonVeryHardLock;
		public Sprite SpriteButtonVeryHard;
		public Sprite SpriteButtonSuperHard;
		public Sprite SpriteButtonSuperHardLock;

		public GameObject ImageNewSuperHard;

		void Awake()
		{
			//ハードモードの解放情報から模式情報を更新し設定する
			SetHardModeState ();
			SetVeryHardModeState ();
			SetSuperHardModeState();

			Log.D( "クリア数（ふつう）: " + PlayerPrefsManager.ClearedStageCountNormal );
			Log.D( "クリア数（ちょいむず）: " + PlayerPrefsManager.ClearedStageCountHard );
			Log.D( "クリア数（激むず）: " + PlayerPrefsManager.ClearedStageCountVeryHard );
			Log.D( "クリア数（超激むず）: " + PlayerPrefsManager.ClearedStageCountSuperHard );
			Log.D( "プレイ可能ステージ最大（ふつう）: " + PlayerPrefsManager.MaxStageEnableNormal );
			Log.D( "プレイ可能ステージ最大（ちょいむず）: " + PlayerPrefsManager.MaxStageEnableHard );
			Log.D( "プレイ可能ステージ最大（激むず）: " + PlayerPrefsManager.MaxStageEnableVeryHard );
			Log.D( "プレイ可能ステージ最大（超激むず）: " + PlayerPrefsManager.MaxStageEnableSuperHard );


			// debug
			if( Debug.isDebugBuild )
			{
				// The debug unlock button appears only in debug builds.
				ButtonDebugAllEnable.SetActive( true );
			}
		}

		//
		// 戻るボタンを押したなら
		//
		public void OnClickBack()
		{
			Log.D ("Click Back");

			SoundManager.Instance.PlaySE( "se_select_button" );
			Application.LoadLevel("Top");
		}

		//
		// ふつうのステージを押したら
		//
		public void OnClickNormal()
		{
			Log.D ("Click Normal");

			SoundManager.Instance.PlaySE( "se_select_button" );

			//ステージ選択シーンへ遷移
			GameManager.Instance.Mode = GameMode.Normal;
			Application.LoadLevel("StageSelect");
		}

		//
		// ちょいむずのステージを押したら
		//
		public void OnClickHard()
		{
			Log.D ("Click Hard");

			SoundManager.Instance.PlaySE( "se_select_button" );

			//ハードモードがアンロックされている場合は遷移
			if ( PlayerPrefsManager.UnlockHardMode || !IOSRelease.IsReleased () ) 
			{
				// The mode is stored in the GameManager singleton before the scene changes, and
				// the game scene reads it from there for its speed and saved progress.
				GameManager.Instance.Mode = GameMode.Hard;
				Application.LoadLevel("StageSelect");
			
			//ハードモードがアンロックされていない場合はアンロック方法を案内して終わり
			}else 
			{
				// When Hard is locked, a native dialog explains how to unlock it and the scene
				// stays as it is.
				NativePlugin.ShowUnlockHardDialog();
			}
		}

		//
		// げきむずのステージを押したら
		//
		public void OnClickVeryHard()
		{
			Log.D ("Click Very Hard");

			SoundManager.Instance.PlaySE( "se_select_button" );
			
			//げきムズがアンロックされている場合は遷移
			if ( PlayerPrefsManager.ClearedStageCountHard >= 20 ) 
			{
				GameManager.Instance.Mode = GameMode.VeryHard;
				Application.LoadLevel("StageSelect");
			
			//げきムズがアンロックされていない場合はアンロック方法を案内して終わり
			}else 
			{
				NativePlugin.ShowAlertDialog( "ロック解放条件", "ちょいムズを20ステージクリアすると激ムズステージに挑戦できるようになります（がんばってね）" );
			}
		}

		//
		// うル激むずのステージを押したら
		//
		public void OnClickSuperHard()
		{
			Log.D ("Click Super Hard");

			SoundManager.Instance.PlaySE( "se_select_button" );

			//ちょ〜げきムズがアンロックされている場合は遷移
			if ( PlayerPrefsManager.ClearedStageCountVeryHard >= 20 ) 
			{
				GameManager.Instance.Mode = GameMode.SuperHard;
				Application.LoadLevel("StageSelect");
			
			//ちょ〜げきムズがアンロックされていない場合はアンロック方法を案内して終わり
			}else 
			{
				NativePlugin.ShowAlertDialog( "ロック解放条件", "げきムズを20ステージクリアするとちょ〜げきムズステージに挑戦できるようになります（がんばってね）" );
			}
		}

		//
		// ハードモードが解放されているかによって画像とサイズを変更する
		//
		public void SetHardModeState()
		{
			Image image = ButtonHard.GetComponent<Image>();
			RectTransform rect = ButtonHard.GetComponent<RectTransform> ();
			
			float sizeX = 0;
			float posX = 0;

			//ロック解放もしくはiOS審査中であれば通常状態
			if ( PlayerPrefsManager.UnlockHardMode || !IOSRelease.IsReleased() ) 
			{
				image.sprite = SpriteButtonHard;
				sizeX = 590;
				posX = 0;
			//ロック解放もされておらずiOSリリース済みならロックの状態
			}else 
			{
				image.sprite = SpriteButtonHardLock;
				sizeX = 637;
				posX = -24;
			}
			
			// Locked sprites are wider, 637 instead of 590, and shifted 24 to the left. Only the
			// width and x position change; the height and y position keep their layout values.
			rect.sizeDelta = new Vector2 (sizeX, rect.sizeDelta.y);
			rect.anchoredPosition = new Vector2 (posX, rect.anchoredPosition.y);
		}

		//
		// げきムズが解放されているかによって画像とサイズを変更する
		//
		public void SetVeryHardModeState()
		{
			Image image = ButtonVeryHard.GetComponent<Image>();
			RectTransform rect = ButtonVeryHard.GetComponent<RectTransform> ();
			
			float sizeX = 0;
			float posX = 0;

			//ちょいムズを20ステージクリアしていれば解放
			if ( PlayerPrefsManager.ClearedStageCountHard >= 20 ) 
			{
				image.sprite = SpriteButtonVeryHard;
				sizeX = 589;
				posX = 0;
			
			}else 
			{
				image.sprite = SpriteButtonVeryHardLock;
				sizeX = 636;
				posX = -24;
			}
			
			rect.sizeDelta = new Vector2 (sizeX, rect.sizeDelta.y);
			// Uses the same width and offset rule as the Hard button, with widths of 589 and 636.
			rect.anchoredPosition = new Vector2 (posX, rect.anchoredPosition.y);
		}

		
		//
		// ちょ〜げきムズが解放されているかによって画像とサイズを変更する
		//
		public void SetSuperHardModeState()
		{
			Image image = ButtonSuperHard.GetComponent<Image>();
			RectTransform rect = ButtonSuperHard.GetComponent<RectTransform> ();

			float sizeX = 0;
			float posX = 0;

			//げきムズを20ステージクリアしていれば解放
			if ( PlayerPrefsManager.ClearedStageCountVeryHard >= 20 ) 
			{
				image.sprite = SpriteButtonSuperHard;
				sizeX = 590;
				posX = 0;
			
			}else 
			{
				image.sprite = SpriteButtonSuperHardLock;
				sizeX = 637;
				posX = -24;
			}
			
			rect.sizeDelta = new Vector2 (sizeX, rect.sizeDelta.y);
			rect.anchoredPosition = new Vector2 (posX, rect.anchoredPosition.y);
			
			//ちょ〜げきムズを一度でも遊んでいたら New 表示を消す
			if( PlayerPrefsManager.PlayedNewModeSuperHard )
			{
				ImageNewSuperHard.SetActive(false);
			}else
			{
				ImageNewSuperHard.SetActive(true);
			}
		}

		//
		// debug
		//
		public void OnClickDebugModeEnable()
		{
			// Raises the clear counts to at least 20 without lowering higher values, then reloads
			// this scene so Awake redraws every button.
			PlayerPrefsManager.UnlockHardMode = true;
			
			if (PlayerPrefsManager.ClearedStageCountHard < 20)
			{
				PlayerPrefsManager.ClearedStageCountHard = 20;
			}
			
			if (PlayerPrefsManager.ClearedStageCountVeryHard < 20)
			{
				PlayerPrefsManager.ClearedStageCountVeryHard = 20;
			}
			
			Application.LoadLevel("ModeSelect");
		}
	}
}
