using System;
using System.IO;
using Example;
using Kayac.Lobi.SDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the program afresh on the title screen, with empty saved progress in a file of its
	/// own, unpaced frames and the console captured.
	/// </summary>
	public abstract class HostTest : IDisposable
	{
		readonly TextWriter console = Console.Out;
		readonly StringWriter output = new StringWriter();
		int read;

		protected HostTest()
		{
			PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "tests-playerprefs.json");
			PlayerPrefs.DeleteAll();
			Screen.width = 1080;
			Screen.height = 1920;
			Debug.isDebugBuild = true;
			LobiCoreBridge.SignedIn = true;
			LobiRankingAPIBridge.Uid = "a1b2c3d4e5f6";
			Environment.SetEnvironmentVariable("WWW_HOSTS", "campaign.example=127.0.0.1:1");
			Console.SetOut(output);
			Host.Paced = false;
			Host.Start();
		}

		protected string Output { get { return output.ToString(); } }

		/// <summary>
		/// What was printed since the last call.
		/// </summary>
		protected string Printed()
		{
			var text = output.ToString().Substring(read);
			read += text.Length;
			return text;
		}

		protected static void Run(params string[] commands)
		{
			foreach (var command in commands) {
				Host.Run(command);
			}
		}

		protected static string Sprite(string name)
		{
			return Host.Find<UnityEngine.UI.Image>(name).sprite.name;
		}

		protected static RectTransform Rect(string name)
		{
			return Host.Find<RectTransform>(name);
		}

		protected static GameObject Stage(int number)
		{
			return GameObject.Find("StageButton" + number);
		}

		protected static string StageImage(int number, string child)
		{
			return Stage(number).transform.FindChild(child).GetComponent<UnityEngine.UI.Image>().sprite.name;
		}

		/// <summary>
		/// A script's exception, which the engine only logs, fails the test.
		/// </summary>
		public void Dispose()
		{
			Console.SetOut(console);
			Assert.DoesNotContain("Exception", output.ToString());
		}
	}
}
