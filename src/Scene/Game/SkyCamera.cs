/*
 * When the screen ratio is not supported, shrinks the camera viewport to a centred 9:16 area and
 * leaves margins around it.
 */
using UnityEngine;
using ZigZagNyampoo.Util;
using Belravio.Util;

namespace ZigZagNyampoo.Scene.Game
{
	public class SkyCamera : MonoBehaviour {

		void Awake() 
		{
			Camera cam = gameObject.GetComponent<Camera>();
			float currentRatio = (float)Screen.width / (float)Screen.height;
			
			//対応の最大のRatio
			float maxRatio = 0.5625f;  //16:9
			
			//デバイスのスクリーンサイズ
			Log.D("Screen.width: " + Screen.width );
			Log.D("Screen.height: " + Screen.height );

			if( ScreenUtil.IsSupportDevice( currentRatio ) )
			{
				Log.D("Support Device Size");
			//サポート端末以外なら余白が出来るように調整
			}else 
			{
				Log.D("Not Support Device Size");

				// On a taller screen, 1080×2160 gives a ratio of 0.5 and a scale of 0.889, so the
				// view is 88.9% high starting 5.6% up. On a wider screen, 768×1024 gives 0.75, so
				// the view is 75% wide starting at 12.5%.
				if (maxRatio > currentRatio)
				{
					float scale = currentRatio / maxRatio;
					cam.rect = new Rect(0, (1.0f - scale) * 0.5f, 1, scale);
				}
				else
				{
					//縦
					float scale = maxRatio / currentRatio;
					cam.rect = new Rect((1.0f - scale) * 0.5f, 0, scale, 1);
				}
			}
		}
	}
}
