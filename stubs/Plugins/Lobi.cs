// Stand-in for the sign-in and ranking SDK: the player is signed in, the scores sent are kept
// by ranking id, and a ranking request is answered half a second later by SendMessage.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreBridge
	{
		public static bool SignedIn = true;

		public static bool IsSignedIn()
		{
			return SignedIn;
		}
	}

	public static class LobiRankingAPIBridge
	{
		public enum RankingRange { Today, Week, All }

		public enum RankingCursorOrigin { Top, Self }

		/// <summary>
		/// This player's account; null makes the replies leave the uid out.
		/// </summary>
		public static string Uid = Guid.NewGuid().ToString("N");

		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
		{
			scores[rankingId] = score;
			Console.WriteLine("[lobi] ranking " + rankingId + ": " + score);
		}

		static long GetScore(string rankingId)
		{
			long score;
			return scores.TryGetValue(rankingId, out score) ? score : 0;
		}

		public static void GetRanking(string gameObjectName, string callbackMethodName, string rankingId, RankingRange range, RankingCursorOrigin origin, int cursor, int limit)
		{
			var self = new Dictionary<string, object> { { "score", GetScore(rankingId).ToString() } };
			if (Uid != null) {
				self["uid"] = Uid;
			}
			var reply = new Dictionary<string, object> {
				{ "status_code", "0" },
				{ "result", new Dictionary<string, object> { { "self_order", self } } }
			};
			Engine.Later(0.5f, () => {
				var go = GameObject.Find(gameObjectName);
				if (go != null) {
					go.SendMessage(callbackMethodName, JsonMapper.ToJson(reply));
				}
			});
		}
	}

	public static class LobiRankingBridge
	{
		public static void PresentRanking()
		{
			Console.WriteLine("[lobi] rankings:");
			foreach (var pair in LobiRankingAPIBridge.scores) {
				Console.WriteLine("[lobi]   " + pair.Key + ": " + pair.Value);
			}
		}
	}
}
