using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Opens the title screen and runs the typed commands, one a line, until the game quits or the
	/// input ends. --screen WxH sets the screen's size.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			int at = Array.IndexOf(args, "--screen");
			if (at >= 0 && at + 1 < args.Length) {
				var size = args[at + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}

			Host.Start();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
				Console.WriteLine("> " + line);
				Host.Run(line);
			}
		}
	}
}
