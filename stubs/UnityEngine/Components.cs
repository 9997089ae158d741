// Stand-in for the engine's camera, animator and audio components, and for sprite and clip
// assets: what the scripts set is kept; playing a clip prints a line naming it (the speaker).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;

		bool playing;

		public void Play()
		{
			playing = (object)clip != null;
			Console.WriteLine("[speaker] play " + clip?.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (playing) {
				Console.WriteLine("[speaker] stop " + clip.name);
			}
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[speaker] play " + clip.name);
		}
	}
}
