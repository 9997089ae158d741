/*
 * A floor tile that reports its type to GameController whenever a Player-tagged object collides
 * with it. It can also hide its BackLeft and BackRight children, which FloorCreater turns on for
 * tiles in the first batch.
 */
using UnityEngine;

namespace ZigZagNyampoo.Scene.Game
{
    public class Floor : MonoBehaviour
    {
        public FloorType Type;

        private GameController gameController;

        void Awake()
        {
            gameController = GameController.GetGameController();
        }

        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                gameController.OnChangeSpeed(Type);
            }
        }

        public void HideBackPlane()
        {
            transform.FindChild("BackLeft").gameObject.SetActive(false);
            transform.FindChild("BackRight").gameObject.SetActive(false);
        }

    }

}
