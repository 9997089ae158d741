/*
 * Caps this RectTransform at MaxHeight: when it is taller, it is re-anchored to the parent's
 * center and shrunk to MaxHeight while keeping its width.
 */
using UnityEngine;

namespace ZigZagNyampoo.GUI
{
    public class Container : MonoBehaviour
    {
        public float MaxHeight = 1920;

        void Start()
        {
            var trans = GetComponent<RectTransform>();

            if (MaxHeight < trans.rect.height)
            {
                trans.anchorMin = new Vector2(0.5f, 0.5f);
                trans.anchorMax = new Vector2(0.5f, 0.5f);
                trans.sizeDelta = new Vector2(trans.rect.width, MaxHeight);
            }
        }
    }
}
