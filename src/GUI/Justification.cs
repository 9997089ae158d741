/*
 * Pushes each UI element down by a growing step, spreading the container's height above
 * BaseHeight, capped at MaxHeight. With height 1680 and two elements, h is 120 and the offsets are
 * 120 and 240.
 */
using UnityEngine;

namespace ZigZagNyampoo.GUI
{
	public class Justification : MonoBehaviour
	{
		public GameObject Container;
		public GameObject[] UI;
		public float BaseHeight = 1440;
		public float MaxHeight = 1920;

		void Start ()
		{
			var container = Container.GetComponent<RectTransform>();
			var h = (container.rect.height - BaseHeight) / UI.Length;
			if (container.rect.height > MaxHeight)
			{
				h = (MaxHeight - BaseHeight) / UI.Length;
			}
			var offset = h;
			foreach (var obj in UI)
			{
				var trans = obj.GetComponent<RectTransform>();
				var pos = trans.anchoredPosition;
				pos.y -= offset;
				trans.anchoredPosition = pos;
				offset += h;
			}
		}
	}
}
