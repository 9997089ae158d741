/*
 * Moves the player each frame while the game is in Play, checks the ground with a downward sphere
 * cast and reports a fall to GameController. A tap flips the direction, and the movement speed
 * comes from GameController.Speed.
 */
using UnityEngine;
using Belravio.Util;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Scene.Game
{
	public class Player : MonoBehaviour {

		const int playSoundCountTouch = 5;

		Animator animator;
		float colliderY;
		float colliderRadius;
		bool moveRight;
		GameController gameController;
		int countTouch;

		void Awake()
		{
			//プレイヤーのアニメーション再生オブジェクト
			animator = GetComponent<Animator>();

			//プレイヤーの当たり判定のセンター位置
			//プレイヤーの当たり判定の球の半径
			CapsuleCollider col = GetComponent<CapsuleCollider> ();
			colliderY = col.center.y;
			colliderRadius = col.radius;

			//ゲームの状態を取得する
			gameController = GameController.GetGameController ();

			//初期は左に移動する
			moveRight = false;

			//続けてタップしていからカウント
			countTouch = 0;
		}

		void Update()
		{
			//プレイヤーが操作可能な時だけ処理
			if( gameController.State != GameState.Play )
			{
				//クリア時は初速度維持するために重力削除
				if( gameController.State == GameState.Clear )
				{
					// In Clear the Rigidbody is removed, so gravity no longer acts on the player.
					Destroy( GetComponent<Rigidbody>() );
				}

				animator.SetBool ( "Run", false );
				return;
			}
		
			//プレイヤーが地面に着いていたら歩く
			if (IsGround ()) 
			{
				animator.SetBool ("Run", true);

			//着いていなかったら落下アニメーションを再生し、落下状態にする
			}else{
				animator.SetBool ("Fall", true);

				// Making the collider a trigger lets the player drop through the floors. OnFall
				// moves State out of Play, so this branch runs only once.
				GetComponent<CapsuleCollider>().isTrigger = true;
				gameController.OnFall();
				return;
			}

			//マウスダウンされたら方向を変える
			//同時に左右移動のフラグもチェンジ
			if (Input.GetMouseButtonDown (0)) {

				Log.D ("Turn!");

				moveRight = !moveRight;

				//
				// ターンした回数が一定に達したら音を鳴らす
				// （連打して大変なことになってしまう）
				//
				countTouch++;

				// Every fifth tap plays a noise sound and restarts the count.
				if( countTouch >= playSoundCountTouch )
				{
					SoundManager.Instance.PlaySE( "se_game_noise" );
					countTouch = 0;
				}
			}

			//今移動している方向に曲がる
			transform.eulerAngles = new Vector3 ( 0, moveRight ? 45 : -45, 0);
			// Movement is along the world x axis only: Speed × deltaTime units per frame toward −x
			// when moving left and toward +x when moving right. The 45° rotation only sets which
			// way the player faces.
			transform.position += Vector3.left * (Time.deltaTime * gameController.Speed) * (moveRight ? -1 : 1);
		}

		//真下に向かって球を作り、早2で当たり判定のコライダーで衝突した相手が床なら
		//プレイヤーが地面に立っていると判定する
		bool IsGround()
		{
		    RaycastHit hit;

			Vector3 position = transform.position;
			position += Vector3.up * colliderY;

			// The cast has no length limit, so the first collider anywhere below decides the
			// result: the player is grounded only if that collider is tagged Floor.
			if ( Physics.SphereCast ( position,colliderRadius, -Vector3.up, out hit )) 
			{
				return hit.transform.CompareTag ("Floor");
			}

			return false;
		}
	}
}
