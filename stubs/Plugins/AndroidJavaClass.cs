// Stand-in for the phone's native side, reached through AndroidJavaClass: each call prints what
// the phone would show. The quit and unlock questions stay open until the host answers them;
// the store answers every purchase unpaid.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		static string pendingAnswer;

		public AndroidJavaClass(string className)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("[phone] " + methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName) {
				case "showQuitDialog":
					pendingAnswer = "OnSelectedAppQuit";
					break;
				case "showUnlocHardDialog":
					pendingAnswer = "CompleteUnlockHard";
					break;
				case "removeAD":
					Console.WriteLine("[phone] store: not paid");
					break;
			}
		}

		/// <summary>
		/// OK on the open question: the native side sends its answer to NativeCallback. False when
		/// no question is open.
		/// </summary>
		public static bool Answer()
		{
			if (pendingAnswer == null) {
				return false;
			}
			if (pendingAnswer == "CompleteUnlockHard") {
				Console.WriteLine("[phone] share done");
			}
			var callback = GameObject.Find("NativeCallback");
			if (callback != null) {
				callback.SendMessage(pendingAnswer, "");
			}
			pendingAnswer = null;
			return true;
		}

		public void Dispose()
		{
		}
	}
}
