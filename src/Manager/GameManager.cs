using Belravio.Util;
using Kayac.Lobi.SDK;

namespace ZigZagNyampoo.Manager
{
	/// <summary>
	/// Keeps the chosen mode and stage across scenes.
	/// </summary>
	public class GameManager : Singleton<GameManager>
	{
		public GameMode Mode;
		public int Stage = 1;
		public float DebugSpeed;

		/// <summary>
		/// Sends the stages cleared in all four modes to the ranking that CampaignDialog reads.
		/// </summary>
		public void SendLobiRanking()
		{
			if (!LobiCoreBridge.IsSignedIn()) {
				return;
			}

			int count = PlayerPrefsManager.ClearedStageCountNormal
				+ PlayerPrefsManager.ClearedStageCountHard
				+ PlayerPrefsManager.ClearedStageCountVeryHard
				+ PlayerPrefsManager.ClearedStageCountSuperHard;
			LobiRankingAPIBridge.SendRanking(null, null, "count_clear", count);
		}
	}
}
