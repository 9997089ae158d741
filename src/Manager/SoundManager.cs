/*
 * Singleton audio player that indexes its inspector-assigned BGM and SE clips by clip name. It
 * plays them on two AudioSources that Awake adds to its own GameObject: one loops background
 * music, the other plays overlapping one-shot effects. Every play request is ignored while the
 * saved sound setting is off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZigZagNyampoo.Manager
{
	public class SoundManager : Belravio.Util.Singleton<SoundManager>
	{
		public AudioClip[] BGM;
		public AudioClip[] SE;
			
		private AudioSource sourceBGM;
		private AudioSource sourceSE;
		
		private Dictionary<string, AudioClip> dicBGM;
		private Dictionary<string, AudioClip> dicSE;
		
		protected override void Awake ()
		{
			base.Awake ();
			
			sourceBGM = gameObject.AddComponent<AudioSource> ();
			sourceBGM.playOnAwake = false;
			sourceBGM.loop = true;
			
			sourceSE = gameObject.AddComponent<AudioSource> ();
			sourceSE.playOnAwake = false;
			sourceSE.loop = false;
			
			// Lookups use the exact clip.name, and a duplicate name in either array makes
			// Dictionary.Add throw here.
			SetDictionaryBGM ();
			SetDictionarySE ();
		}
		
		public void PlayBGM (string name)
		{
			if (!PlayerPrefsManager.SoundEnable) {
				return;
			}
			
			if (!dicBGM.ContainsKey(name)) {
				Belravio.Util.Log.E("SoundManager: " + name + " not found!");
				return;
			}
				
			AudioClip clip = dicBGM [name];
			
			// A track that is already assigned is not restarted; StopBGM clears the clip, so a
			// later request for the same name plays from the start.
			if (sourceBGM.clip == clip) {
				return;	
			}
			
			sourceBGM.Stop ();
			sourceBGM.clip = clip;
			sourceBGM.Play ();
		}

		public void StopBGM ()
		{
			sourceBGM.Stop ();
			sourceBGM.clip = null;
		}

		public void PlaySE (string name, System.Action completePlay = null)
		{
			if (!PlayerPrefsManager.SoundEnable) {
				return;
			}

			if (!dicSE.ContainsKey(name)) {
				Belravio.Util.Log.E("SoundManager: " + name + " not found!");
				return;
			}

			AudioClip clip = dicSE[name];
			sourceSE.PlayOneShot(clip);
			// WaitForSeconds uses scaled time, so the callback follows Time.timeScale; when sound
			// is off or the name is unknown, the callback is never called.
			if (completePlay != null) {
				StartCoroutine(PlaySECoroutine(clip.length, completePlay));
			}
		}

		private IEnumerator PlaySECoroutine(float length, System.Action completePlay)
		{
			yield return new WaitForSeconds(length);
			completePlay();
		}
		
		private void SetDictionaryBGM ()
		{
			dicBGM = new Dictionary<string, AudioClip> ();
        
			foreach (AudioClip clip in BGM) {
				dicBGM.Add (clip.name, clip);
			}
		}
		
		private void SetDictionarySE ()
		{
			dicSE = new Dictionary<string, AudioClip> ();
        
			foreach (AudioClip clip in SE) {
				dicSE.Add (clip.name, clip);
			}
		}	
	}
}
