/*
 * When a Floor-tagged object leaves this trigger, its Rigidbody is made non-kinematic so the
 * physics engine starts moving it.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
    public class FallFloor : MonoBehaviour
    {
        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("Floor"))
            {
                Rigidbody rigidbody = other.gameObject.GetComponent<Rigidbody>();
                rigidbody.isKinematic = false;
            }        
        }
    }
}
