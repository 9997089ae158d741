/*
 * Turns this object every frame so that it faces CameraTarget's position.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
    public class Backgound : MonoBehaviour
    {
        public GameObject CameraTarget;

        void Update()
        {
			transform.LookAt(CameraTarget.transform.position);
        }
    }    
}
