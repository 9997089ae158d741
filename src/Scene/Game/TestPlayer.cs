/*
 * Test character moved by the Horizontal and Vertical input axes. It faces its direction of
 * travel, plays the Run or Fall animation, and does not use GameController.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
	public class TestPlayer : MonoBehaviour {

		float colliderY;
		float colliderRadius;
		Animator animator;

		void Awake()
		{
			CapsuleCollider col = GetComponent<CapsuleCollider> ();
			colliderY = col.center.y;
			colliderRadius = col.radius;

			animator = GetComponent<Animator> ();
		}

		void Update()
		{
			//方向ベクトル
			Vector3 vec = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));

			//進む方向を向く
			if (vec.magnitude > 0) 
			{
				transform.rotation = Quaternion.LookRotation (vec);
				// Speed equals the length of the input vector per second, so a full diagonal moves
				// about 1.41 units per second.
				transform.position += vec * Time.deltaTime;
				
				animator.SetBool ("Run", true);
			}else{
				animator.SetBool ("Run", false);
			}

			//地面から浮いたら
			if( !IsGround() )
			{
				animator.SetBool ("Run", false);
				// Fall is only ever set to true here.
				animator.SetBool ("Fall", true);
			}
		}

		//真下に向かって球を作り、早2で当たり判定のコライダーで衝突した相手が床なら
		//プレイヤーが地面に立っていると判定する
		bool IsGround()
		{
			RaycastHit hit;
			
			Vector3 position = transform.position;
			position += Vector3.up * colliderY;
			
			if (Physics.SphereCast (position, colliderRadius, -Vector3.up, out hit)) 
			{
				return hit.transform.CompareTag("Floor");
			}

			return false;
		}
	}
}
