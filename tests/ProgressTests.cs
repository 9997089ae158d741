/*
 * Checks saved progress, the singleton kept across scenes and ranking sends, working directly with
 * PlayerPrefsManager, PlayerPrefsX and GameManager.
 */
using System.Linq;
using Belravio.Util;
using UnityEngine;
using Xunit;
using ZigZagNyampoo.Manager;

namespace Tests
{
	public class ProgressTests : HostTest
	{
		[Fact]
		public void SavedProgressReadsBackPaddedAndSurvivesARestart()
		{
			Assert.True(PlayerPrefsManager.SoundEnable);
			Assert.Equal(3, PlayerPrefsManager.MaxStageEnableHard);
			Assert.Empty(PlayerPrefsX.GetBoolArray("cleared_stage_normal"));

			PlayerPrefsManager.ClearedStageNormal = new[] { true, false, true };
			PlayerPrefsManager.SoundEnable = false;
			// Setting FilePath again stands for a restart, so the values below are read back from
			// the file.
			PlayerPrefs.FilePath = PlayerPrefs.FilePath;

			var cleared = PlayerPrefsManager.ClearedStageNormal;
			// Three saved clears read back padded with false to 100 entries, and the stored string
			// is 100 characters long.
			Assert.Equal(100, cleared.Length);
			Assert.Equal(new[] { true, false, true, false }, cleared.Take(4));
			Assert.Equal(100, PlayerPrefs.GetString("cleared_stage_normal").Length);
			Assert.False(PlayerPrefsManager.SoundEnable);
		}

		[Fact]
		public void ALaterSingletonIsDestroyedAndTheFirstKeptAcrossScenes()
		{
			var first = SoundManager.Instance;
			Run("load ModeSelect", "load Top", "screen");

			Assert.Same(first, SoundManager.Instance);
			Assert.Single(Engine.FindAll<SoundManager>());
		}

		[Fact]
		public void SendLobiRankingSendsTheClearsOfAllModesWhileSignedIn()
		{
			PlayerPrefsManager.ClearedStageCountNormal = 1;
			PlayerPrefsManager.ClearedStageCountHard = 2;
			PlayerPrefsManager.ClearedStageCountVeryHard = 3;
			// The send happens only while signed in, with the total clears 1 + 2 + 3 + 4 = 10.
			PlayerPrefsManager.ClearedStageCountSuperHard = 4;
			Kayac.Lobi.SDK.LobiCoreBridge.SignedIn = false;
			GameManager.Instance.SendLobiRanking();
			Assert.DoesNotContain("[lobi] ranking", Printed());

			Kayac.Lobi.SDK.LobiCoreBridge.SignedIn = true;
			GameManager.Instance.SendLobiRanking();
			Assert.Contains("[lobi] ranking count_clear: 10", Printed());
		}
	}
}
