// Stand-in for the ad SDK's banner: a component whose Destroy() takes the banner away.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Destroy()
		{
			Console.WriteLine("[ad] banner removed");
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
