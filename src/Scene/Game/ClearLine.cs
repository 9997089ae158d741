/*
 * Calls GameController's OnClear each time a Player-tagged collider leaves this trigger, not when
 * it enters.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
    public class ClearLine : MonoBehaviour
    {
        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                GameController.GetGameController().OnClear();
            }
        }
    }   
}
