/*
 * Pause dialog buttons. Resume tells GameController to resume and then destroys the dialog; Top
 * also resumes the controller before loading the Top scene.
 */
using UnityEngine;
using Belravio.Util;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Scene.Game.Dialog
{
    public class PauseDialog : MonoBehaviour
    {
        public void OnClickResume()
        {
			Log.D("Click Resume");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
            GameController.GetGameController().OnResume();
            Destroy(gameObject);
        }

        public void OnClickTop()
        {
			Log.D("Click Top");
			Singleton<SoundManager>.Instance.PlaySE("se_select_button");
            GameController.GetGameController().OnResume();
            Application.LoadLevel("Top");
        }
    }
}
