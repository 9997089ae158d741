/*
 * Accepts a width/height aspect only when it lies within 0.001 of one of six fixed portrait
 * ratios. 0.5625 matches 9/16, while any landscape value (above 1) returns false.
 */
using UnityEngine;

namespace ZigZagNyampoo.Util {
	public static class ScreenUtil {
		public static bool IsSupportDevice(float nowAspect) {
			if(Mathf.Abs((nowAspect - (1600f / 2400f))) < 0.001f) {
				return true;
			} else if(Mathf.Abs((nowAspect - (640f / 1136f))) < 0.001f) {
				return true; 
			} else if(Mathf.Abs((nowAspect - (750f / 1334f))) < 0.001f) {
				return true;
			} else if(Mathf.Abs((nowAspect - (9f / 16f))) < 0.001f) {
				return true;
			} else if(Mathf.Abs((nowAspect - (1080f / 1920f))) < 0.001f) {
				return true;
			} else if(Mathf.Abs((nowAspect - (45f / 74f))) < 0.001f) {
				return true;
			}
			return false;
		}
	}
}
