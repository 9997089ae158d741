/*
 * Moves every tile parented under it along negative z at Speed units per second, but only while
 * GameController is in the Play state.
 */
using UnityEngine;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Scene.Game
{
    public class FloorContainer : MonoBehaviour
    {
        private GameController gameController;

        void Awake()
        {
            gameController = GameController.GetGameController();
        }

        void Update()
        {
            if (gameController.State != GameState.Play)
            {
                return;
            }

            transform.position += Vector3.back * Time.deltaTime * gameController.Speed;
        }
    }
}
