/*
 * When a floor enters this trigger, its Left and Right children are switched on. Both children
 * must exist, because the FindChild results are used directly.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
	//おちる床がプレイヤーが通った床の上に移動したら
	//床の隙間を隠す用のシートを表示するためのクラス
	public class PassFloor : MonoBehaviour {
		void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.CompareTag ("Floor"))
			{
				other.gameObject.transform.FindChild ("Left").gameObject.SetActive (true);
				other.gameObject.transform.FindChild ("Right").gameObject.SetActive (true);
			}
		}
	}
}
