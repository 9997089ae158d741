/*
 * Persists the game's settings and progress through Unity's PlayerPrefs, with bools and bool
 * arrays going through the PlayerPrefsX helper. Each static property maps one constant key to a
 * getter and a setter that reach storage directly on every access, so this class caches no state
 * and needs no call order. Progress is kept per difficulty as a highest enabled stage, an array of
 * cleared flags and a cleared count. These are stored under separate keys, and this class does not
 * keep them consistent with one another. Getters return a fixed default when a key has never been
 * written.
 */
using UnityEngine;
using System;

namespace ZigZagNyampoo.Manager
{
	
	public static class PlayerPrefsManager
	{
		/// <summary>
		/// Key strings are the storage identity: changing one makes values saved under the old key
		/// unreachable, and two properties sharing a key would overwrite each other.
		/// </summary>
		private const string KeyLobiUID = "lobi_uid";
		private const string KeySoundEnable = "sound_enable";
		private const string KeyUnlockHardMode = "unlock_hard_mode";
		private const string KeyMaxStageEnableNormal = "max_stage_enable_normal";
		private const string KeyMaxStageEnableHard = "max_stage_enable_hard";
		private const string KeyMaxStageEnableVeryHard = "max_stage_enable_very_hard";
	    private const string KeyMaxStageEnableSuperHard = "max_stage_enable_super_hard";
		private const string KeyClearedStageNormal = "cleared_stage_normal";
		private const string KeyClearedStageHard = "cleared_stage_hard";
		private const string KeyClearedStageVeryHard = "cleared_stage_very_hard";
		private const string KeyClearedStageSuperHard = "cleared_stage_super_hard";
		private const string KeyClearedStageCountNormal = "cleared_stage_count_normal";
		private const string KeyClearedStageCountHard = "cleared_stage_count_hard";
		private const string KeyClearedStageCountVeryHard = "cleared_stage_count_very_hard";
        private const string KeyClearedStageCountSuperHard = "cleared_stage_count_super_hard";
		private const string KeyShowedTutorial = "showed_tutorial";
		private const string KeyRemovedAD = "removed_ad";

	    private const string KeyPlayedNewModeSuperHard = "played_new_mode_super_hard";
        
        public static string LobiUID
        {
            get { return PlayerPrefs.GetString(KeyLobiUID); }
            // An absent key reads back as PlayerPrefs' default string, since this getter passes no
            // fallback.
            set { PlayerPrefs.SetString(KeyLobiUID, value); }
        }

		public static bool SoundEnable
		{
			// Defaults to true, so sound is on for a fresh install until something writes false.
			get { return Belravio.Util.PlayerPrefsX.GetBool (KeySoundEnable, true); }
			set { Belravio.Util.PlayerPrefsX.SetBool(KeySoundEnable, value); }
		}

		public static bool UnlockHardMode
		{
			get { return Belravio.Util.PlayerPrefsX.GetBool (KeyUnlockHardMode, false); }
			set { Belravio.Util.PlayerPrefsX.SetBool(KeyUnlockHardMode, value); }
		}

		public static int MaxStageEnableNormal
		{
			// Returns 3 until a value is written; the Hard, VeryHard and SuperHard counterparts
			// below use the same default.
			get { return PlayerPrefs.GetInt(KeyMaxStageEnableNormal, 3); }
			set { PlayerPrefs.SetInt(KeyMaxStageEnableNormal, value); }
		}

		public static int MaxStageEnableHard
		{
			get { return PlayerPrefs.GetInt(KeyMaxStageEnableHard, 3); }
			set { PlayerPrefs.SetInt(KeyMaxStageEnableHard, value); }
		}

		public static int MaxStageEnableVeryHard
		{
			get { return PlayerPrefs.GetInt(KeyMaxStageEnableVeryHard, 3); }
			set { PlayerPrefs.SetInt(KeyMaxStageEnableVeryHard, value); }
		}

		public static int MaxStageEnableSuperHard
		{
			get { return PlayerPrefs.GetInt(KeyMaxStageEnableSuperHard, 3); }
			set { PlayerPrefs.SetInt(KeyMaxStageEnableSuperHard, value); }
		}

		public static bool[] ClearedStageNormal
		{
			get 
			{
				bool[] clearedStage = Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageNormal);
				// Pads the stored array to at least 100 entries. A stored array of 40 flags is
				// copied into a new 100-element array whose last 60 entries are false, and that
				// array is written back. Arrays of 100 or more are returned without a write. The
				// three getters below repeat this on their own keys.
				if (clearedStage.Length < 100)
				{
					bool[] newClearedStage = new bool[100];
					Array.Copy(clearedStage, newClearedStage, clearedStage.Length);
					Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageNormal, newClearedStage);
				}

				// Reading storage again, instead of returning newClearedStage, makes both branches
				// return the persisted value.
				return Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageNormal); 
			}
			set { Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageNormal, value); }
		}

		public static bool[] ClearedStageHard
		{
			get 
			{ 
				bool[] clearedStage = Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageHard);
				if (clearedStage.Length < 100)
				{
					bool[] newClearedStage = new bool[100];
					Array.Copy(clearedStage, newClearedStage, clearedStage.Length);
					Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageHard, newClearedStage);
				}
				
				return Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageHard); 
			}
			set { Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageHard, value); }
		}

		public static bool[] ClearedStageVeryHard
		{
			get { 
				bool[] clearedStage = Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageVeryHard);
				if (clearedStage.Length < 100)
				{
					bool[] newClearedStage = new bool[100];
					Array.Copy(clearedStage, newClearedStage, clearedStage.Length);
					Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageVeryHard, newClearedStage);
				}
				
				return Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageVeryHard); 
			}
			set { Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageVeryHard, value); }
		}

		public static bool[] ClearedStageSuperHard
		{
			get { 
				bool[] clearedStage = Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageSuperHard);
				if (clearedStage.Length < 100)
				{
					bool[] newClearedStage = new bool[100];
					Array.Copy(clearedStage, newClearedStage, clearedStage.Length);
					Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageSuperHard, newClearedStage);
				}
				
				return Belravio.Util.PlayerPrefsX.GetBoolArray(KeyClearedStageSuperHard); 
			}
			set { Belravio.Util.PlayerPrefsX.SetBoolArray(KeyClearedStageSuperHard, value); }
		}

		public static int ClearedStageCountNormal
		{
			// Counts default to 0 and nothing here derives them from the cleared-flag arrays, so
			// the two agree only if callers update both.
			get { return PlayerPrefs.GetInt(KeyClearedStageCountNormal, 0); }
			set { PlayerPrefs.SetInt(KeyClearedStageCountNormal, value); }
		}

		public static int ClearedStageCountHard
		{
			get { return PlayerPrefs.GetInt(KeyClearedStageCountHard, 0); }
			set { PlayerPrefs.SetInt(KeyClearedStageCountHard, value); }
		}

		public static int ClearedStageCountVeryHard
		{
			get { return PlayerPrefs.GetInt(KeyClearedStageCountVeryHard, 0); }
			set { PlayerPrefs.SetInt(KeyClearedStageCountVeryHard, value); }
		}

		public static int ClearedStageCountSuperHard
		{
			get { return PlayerPrefs.GetInt(KeyClearedStageCountSuperHard, 0); }
			set { PlayerPrefs.SetInt(KeyClearedStageCountSuperHard, value); }
		}

		public static bool ShowedTutorial
		{
			get { return Belravio.Util.PlayerPrefsX.GetBool(KeyShowedTutorial, false); }
			set { Belravio.Util.PlayerPrefsX.SetBool(KeyShowedTutorial, value); }
		}

		public static bool RemovedAD
		{
			get { return Belravio.Util.PlayerPrefsX.GetBool(KeyRemovedAD, false); }
			set { Belravio.Util.PlayerPrefsX.SetBool(KeyRemovedAD, value); }
		}

		public static bool PlayedNewModeSuperHard
		{
			get { return Belravio.Util.PlayerPrefsX.GetBool(KeyPlayedNewModeSuperHard, false); }
			set { Belravio.Util.PlayerPrefsX.SetBool(KeyPlayedNewModeSuperHard, value); }
		}
	}
}
