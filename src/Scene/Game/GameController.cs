/*
 * Runs one play of a stage as a state machine. Awake sets StartAnimation, the camera animation
 * ends in OnCompleteStartAnimation (Ready), and a tap moves the game to Play. Player, Hole and the
 * floors then call OnFall, OnFailure, OnClear, OnChangeSpeed and OnRemoveFloor, and each of these
 * checks State first, so a call in the wrong state does nothing. Speed is shared with Player,
 * which reads it every frame. Floors are rebuilt in batches by counting removals against the last
 * batch size, and clearing a stage saves progress to PlayerPrefsManager for the current mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio.Util;
using System.Collections;
using ZigZagNyampoo.Manager;
using ZigZagNyampoo.Analytics;
using ZigZagNyampoo.Util;


namespace ZigZagNyampoo.Scene.Game
{
	public class GameController : MonoBehaviour {

		//床生成クラス
		public FloorCreater FloorCreaterObject;

		//カメラ管理クラス
		public GameCamera GameCameraObject;

		//床オブジェクト登録
		public GameObject FloorContainer;

		//失敗ダイアログ
		public GameObject FailureDialog;

		//一時停止ダイアログ
		public GameObject PauseDialog;

		//ゲームの状態
		public GameState State { get; private set; }

		//移動速度
		public float Speed { get; private set; }

		//デフォルトスピード
		float defaultSpeed;

		//ひとつ前に生成した床のタイプ
		FloorType prevFloorType;

		//生成済みの床の数
		int createdFloorCount;

		//削除した床の数
		int removedFloorCount;

		//ひとつ前の一時停止前のゲームの状態
		GameState prevPauseState;

		// debug
		public GameObject TextDebugSpeed;

		void Awake()
		{
			State = GameState.StartAnimation;

			// Speed is set here, before any Update runs, because Player multiplies its movement by
			// it every frame.
			defaultSpeed = GetDefaultSpeed();
			Speed = defaultSpeed;

			prevFloorType = FloorType.Normal;

			//新ステージを遊んだことをPrefsに保存
			if(GameManager.Instance.Mode == GameMode.SuperHard)
			{
				// Once this flag is set, the mode-select screen hides the New badge for Super
				// Hard.
				PlayerPrefsManager.PlayedNewModeSuperHard = true;
			}

			//
			// debug
			//
			if( Debug.isDebugBuild )
			{
				TextDebugSpeed.SetActive( true );
				TextDebugSpeed.GetComponent<Text>().text = defaultSpeed.ToString();
			}

		}

		void Start ()
		{
			// CreateFloor(true) builds the first batch and returns a count. Halving it makes the
			// next batch start when half of those floors have been removed: for example, 40
			// returned means 20 removals before CreateFloor(false) runs.
			createdFloorCount = FloorCreaterObject.CreateFloor (true);
			createdFloorCount = ( int )( createdFloorCount * 0.5f );

			//スタート時のカメラの移動アニメーション
			StartCoroutine ("StartCameraAnimation");

			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlaySE( "se_select_gamestart" );

			string[] clipNames = {
				"bgm_game_1",
				"bgm_game_2",
				"bgm_game_3",
				"bgm_game_4",
				"bgm_game_5",
				"bgm_game_6"
			};

			// Random.Range with int bounds excludes the upper bound, so each of the six clips can
			// be picked.
			SoundManager.Instance.PlayBGM( clipNames[ Random.Range( 0, clipNames.Length ) ] );
		}
		
		void Update () {

			//ゲーム開始状態で、画面をタップしたらゲームを開始する
			if (Input.GetMouseButtonDown (0)) {
				// Taps start the game only from Ready; turning taps during Play are handled by
				// Player.
				if (State == GameState.Ready)
				{
					State = GameState.Play;
				}
			}
		}

		void OnApplicationPause( bool pauseStatus )
		{
			Log.D( "OnApplicationPause: pauseStatus: " + pauseStatus );

			// Only going to the background pauses the game; coming back does not resume it, which
			// needs a separate OnResume call.
			if( pauseStatus )
			{
				OnPause();
			}
		}

		public static GameController GetGameController(){
			// Looks the controller up by object name on every call, so the scene needs an active
			// object named exactly GameController; Hole, Player and InputController all reach the
			// controller this way.
			return GameObject.Find ("GameController").GetComponent<GameController> ();
		}

		//
		// スタート時のカメラの移動アニメーションが完了したら呼ばれる
		//
		public void OnCompleteStartAnimation()
		{
			//作られている床の裏面を非表示にする
			foreach (Transform floor in FloorContainer.transform)
			{
				// Every direct child of FloorContainer is expected to carry a Floor component.
				floor.gameObject.GetComponent<Floor>().HideBackPlane();
			}

			//プレイヤーが操作可能になったのでステートを変更
			State = GameState.Ready;
		}

		//
		// 床の進行方向が変わったときに呼ばれる
		//
		public void OnChangeSpeed ( FloorType type )
		{
			//床が連続していたらスルー
			if (prevFloorType == type)
			{
				// prevFloorType stores the raw type before Random is resolved, so a run of Random
				// floors keeps the first random pick instead of rolling again.
				return;
			}

			prevFloorType = type;

			// Random becomes Normal, Slow or Fast; any other type passes through unchanged.
			FloorType floorType = GetFloorType ( type );

			//スピードを上げるとき
			if (floorType == FloorType.Fast)
			{
				SoundManager.Instance.PlaySE( "se_game_speed_up" );

			//スピードを下げるとき
			}else if(floorType == FloorType.Slow)
			{
				SoundManager.Instance.PlaySE( "se_game_speed_down" );
			}

			// Speed is always computed from defaultSpeed, not from the current Speed, so changes
			// never compound. In Normal mode, Fast gives 1.8 × 1.5 = 2.7 and Slow gives 1.8 × 0.6
			// = 1.08.
			Speed = defaultSpeed * GetSpeedScale ( floorType );

			Log.D ("Speed:" + Speed);
		}

		//
		// 画面下に消えていった床の削除が完了したら呼ばれる
		//
		public void OnRemoveFloor()
		{
			removedFloorCount++;

			//指定の床まで作られたら
			if (createdFloorCount > 0 && removedFloorCount >= createdFloorCount)
			{
				//新しい床を生成する
				createdFloorCount = FloorCreaterObject.CreateFloor (false);
				removedFloorCount = 0;
			}
		}
		
		//
		// 一時停止が押されらら呼ばれる
		//
		public void OnPause(){
			// Pausing is allowed only in Start, Ready or Play. Falls, failures and clears cannot
			// be paused, and a second pause cannot overwrite prevPauseState.
			if (State != GameState.Start && State != GameState.Ready && State != GameState.Play)
			{
				return;
			}

			// A time scale of 0 makes Time.deltaTime zero, which stops Player movement and scaled
			// waits such as the start camera delay.
			Time.timeScale = 0;
			prevPauseState = State;
			State = GameState.Pause;

			Instantiate (PauseDialog);
		}

		//
		// 一時中断から戻ったときに呼ばれる
		//
		public void OnResume(){
			if (State != GameState.Pause) {
				return;
			}

			Time.timeScale = 1;
			// Returns to whichever state was active when the game was paused.
			State = prevPauseState;
		}

		//
		// ゲームクリアしたら呼ばれる
		//
		public void OnClear()
		{
			if (State != GameState.Play) 
			{
				return;
			}

			Log.D ("Clear");

			State = GameState.Clear;
			// Progress is saved before the Clear scene loads.
			UpdateClearedStage ();

			GameManager.Instance.SendLobiRanking();

			Application.LoadLevel("Clear");
		}

		//
		// プレイヤーが落っこちたら呼ばれる
		//
		public void OnFall()
		{
			if (State != GameState.Play)
			{
				return;
			}

			Log.D ("Fall");

			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlaySE( "se_game_falling" );

			// Fall is the only state OnFailure accepts, so a failure counts only after the player
			// has fallen.
			State = GameState.Fall;
		}

		//
		// 落とし穴に落ちたら呼ばれる
		//
		public void OnFailure()
		{
			if (State != GameState.Fall)
			{
				return;
			}
			
			Log.D ("Failure");

			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlaySE( "se_result_fail" );
			
			State = GameState.Failure;

			AnalyticsUtil.SendAnalytics( "ゲームオーバー" );

			Instantiate(FailureDialog);

			// Drops the frame rate to 15 while the failure screen is shown.
			Application.targetFrameRate = 15;

			// The result ad appears one second after the failure dialog.
			StartCoroutine( ShowResultAD() );
		}

		//
		// カメラの開始アニメーションを実行する
		//
		IEnumerator StartCameraAnimation()
		{
			yield return new WaitForSeconds (0.5f);

			GameCameraObject.StartAnimation ();
		}

		float GetDefaultSpeed()
		{
			// デバッグビルドで GameManager の DebugSpeed が 0 より大きければ
			// 移動速度を割り込む
			if (Debug.isDebugBuild &&
			    GameManager.Instance.DebugSpeed > 0)
			{
				// In debug builds only, a positive DebugSpeed overrides the speed of the mode.
				return GameManager.Instance.DebugSpeed;
			}

			switch (GameManager.Instance.Mode) {
			case GameMode.Normal:
				return 1.8f;
			case GameMode.Hard:
				return 2.4f;
			case GameMode.VeryHard:
				return 3.0f;
			case GameMode.SuperHard:
				return 3.4f;
			}
			// An unknown mode logs an error and gives a speed of 0, so the player does not move.
			Log.E ("Invalid Game mode");

			return 0;
		}

		//
		// 表示可能なフロアのタイプを取得
		//
		FloorType GetFloorType( FloorType type )
		{
			switch( type )
			{
			case FloorType.Random:
				return GetRandomFloorType();
			}

			return type;
		}

		//
		// スピードに対する増減値をを取得
		//
		float GetSpeedScale( FloorType type )
		{
			switch( type )
			{
			case FloorType.Normal:
				return 1.0f;
			case FloorType.Slow:
				return 0.6f;
			case FloorType.Fast:
				return 1.5f;
			}

			// Any type other than Normal, Slow or Fast scales the speed to 0.
			return 0;
		}

		//
		// 増減フロアのランダムで取得
		//
		FloorType GetRandomFloorType()
		{
			FloorType[] types = {FloorType.Normal, FloorType.Slow, FloorType.Fast};

			return types[Random.Range (0, types.Length)];
		}

		//
		// クリアしたステージを更新する
		//
		void UpdateClearedStage()
		{
			bool [] stage = GetClearedStage ();
			// Stage numbers start at 1, so stage 1 maps to index 0 of the cleared array.
			int index = GameManager.Instance.Stage - 1;

			// Replaying a stage already cleared changes nothing, so the clear count and the
			// unlocked range grow only on a first clear.
			if (stage[index] == true)
			{
				return;
			}

			stage[index] = true;

			SetClearedStage (stage);

			AddClearedCount ();

			AddEnableMaxStage ();
		}

		//
		// クリアしたステージ情報を取得する
		//
		bool [] GetClearedStage()
		{
			switch(GameManager.Instance.Mode)
			{
			case GameMode.Normal:
				return PlayerPrefsManager.ClearedStageNormal;
			case GameMode.Hard:
				return PlayerPrefsManager.ClearedStageHard;
			case GameMode.VeryHard:
				return PlayerPrefsManager.ClearedStageVeryHard;
			case GameMode.SuperHard:
				return PlayerPrefsManager.ClearedStageSuperHard;
			}

			return null;
		}

		//
		// クリアしたステージ情報を保存する
		//
		void SetClearedStage( bool [] clearedStage )
		{
			switch(GameManager.Instance.Mode)
			{
			case GameMode.Normal:
				PlayerPrefsManager.ClearedStageNormal = clearedStage;
				break;
			case GameMode.Hard:
				PlayerPrefsManager.ClearedStageHard = clearedStage;
				break;
			case GameMode.VeryHard:
				PlayerPrefsManager.ClearedStageVeryHard = clearedStage;
				break;
			case GameMode.SuperHard:
				PlayerPrefsManager.ClearedStageSuperHard = clearedStage;
				break;
			}
		}

		//
		// ステージのクリア数を+１する
		//
		void AddClearedCount()
		{
			switch(GameManager.Instance.Mode)
			{
			case GameMode.Normal:
				PlayerPrefsManager.ClearedStageCountNormal++;
				break;
			case GameMode.Hard:
				PlayerPrefsManager.ClearedStageCountHard++;
				break;
			case GameMode.VeryHard:
				PlayerPrefsManager.ClearedStageCountVeryHard++;
				break;
			case GameMode.SuperHard:
				PlayerPrefsManager.ClearedStageCountSuperHard++;
				break;
			}
		}

		//
		// プレイ可能なステージ数を3足す（ただし現在の最大値より大きくなる場合）
		//
		void AddEnableMaxStage()
		{
			// Clearing stage n unlocks stages up to n + 3 but never lowers the maximum. Clearing
			// stage 5 keeps a maximum of 10 at 10 and raises a maximum of 6 to 8.
			int add = GameManager.Instance.Stage + 3;

			switch(GameManager.Instance.Mode)
			{
			case GameMode.Normal:
				if (PlayerPrefsManager.MaxStageEnableNormal < add)
				{
					PlayerPrefsManager.MaxStageEnableNormal = add;
				}
				break;
			case GameMode.Hard:
				if (PlayerPrefsManager.MaxStageEnableHard < add)
				{
					PlayerPrefsManager.MaxStageEnableHard = add;
				}
				break;
			case GameMode.VeryHard:
				if (PlayerPrefsManager.MaxStageEnableVeryHard < add)
				{
					PlayerPrefsManager.MaxStageEnableVeryHard = add;
				}
				break;
			case GameMode.SuperHard:
				if (PlayerPrefsManager.MaxStageEnableSuperHard < add)
				{
					PlayerPrefsManager.MaxStageEnableSuperHard = add;
				}
				break;
			}
		}

		IEnumerator ShowResultAD()
		{
			yield return new WaitForSeconds( 1 );

			NativePlugin.ShowResultAD();
		}
	}
}
