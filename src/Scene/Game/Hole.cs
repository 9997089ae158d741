/*
 * Trigger volume below the course. A player entering it is destroyed and reported as a failure; a
 * floor entering it is destroyed and counted toward the next floor batch.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
	public class Hole : MonoBehaviour {

		//穴に落っこちた当たり判定
		void OnTriggerEnter(Collider other)
		{
			//プレイヤーなら破壊
			if (other.gameObject.CompareTag ("Player")) 
			{
				Destroy( other.gameObject );

				//ゲーム状態を失敗にする
				GameController.GetGameController().OnFailure();

			//床なら破壊
			}else if (other.gameObject.CompareTag ("Floor"))
			{
				Destroy (other.gameObject);

				//床の削除が完了したのでゲーム状態に知らせる
				GameController.GetGameController().OnRemoveFloor();
			}
		}
	}
}
