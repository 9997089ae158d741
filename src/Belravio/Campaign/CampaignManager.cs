/*
 * Fetches campaign settings as JSON, saves the dates and text to PlayerPrefs, and answers queries
 * from those saved values. LoadCampaign starts LoadCampaignJSON, which waits for the reply through
 * CheckResponseTimeout, passes it to ParseCampaignJSON and then invokes the stored callback.
 * IsDuringCampaign and GetCampaignText read only PlayerPrefs, so they reflect the last successful
 * fetch, even one from an earlier session.
 */
using System.Collections;
using Belravio.Util;
using UnityEngine;
using LitJson;
using System;

namespace Belravio.Campaign
{
	public class CampaignManager : Singleton<CampaignManager>
	{
		private const string urlJSON = "https://campaign.example/info/campaign_android.json";

		private const string prefKeyStart = "belravio_campaign_start";
		private const string prefKeyEnd   = "belravio_campaign_end";
		private const string prefKeyLot   = "belravio_campaign_lot";
		private const string prefKeyText  = "belravio_campaign_text";

		/// <summary>
		/// Hours a successful load stays valid: a load at 10:00 is reused until 13:00, after which
		/// LoadCampaign fetches again.
		/// </summary>
		private const double resetLoadedFlagHour = 3;

		private bool isLoaded = false;
		private DateTime timeLastLoaded;

		private System.Action completeLoadDelegate;

		public void LoadCampaign(System.Action completeLoadDelegate, bool force = false)
		{
			// isLoaded becomes true only in ParseCampaignJSON, so a failed fetch leaves it false
			// and the next call retries.
			if (isLoaded) {
				if (timeLastLoaded.AddHours(resetLoadedFlagHour).CompareTo(DateTime.Now) < 0) {
					isLoaded = false;
					Log.D("キャンペーンロード完了フラグリセット");
				}
			}
			
			if (!force && isLoaded) {
				completeLoadDelegate();
				return;
			}

			// Kept in a field because the coroutine calls it only once the request ends.
			this.completeLoadDelegate = completeLoadDelegate;
			StartCoroutine (LoadCampaignJSON ());
		}

		public bool IsDuringCampaign ()
		{
			var start = PlayerPrefs.GetString (prefKeyStart);
			var end = PlayerPrefs.GetString (prefKeyEnd);

			if (string.IsNullOrEmpty (start) || string.IsNullOrEmpty (end)) {
				return false;
			}

			var today   = DateTime.Today;
			var dtStart = DateTime.Parse (start);
			var dtEnd   = DateTime.Parse (end);

			// Both bounds are inclusive, and stored dates have no time part, so the whole end day
			// counts.
			return (today.CompareTo (dtStart) >= 0 && today.CompareTo (dtEnd) <= 0);
		}

		public string GetCampaignText ()
		{
			return PlayerPrefs.GetString (prefKeyText);
		}

		private IEnumerator LoadCampaignJSON ()
		{
			// キャッシュ破壊を行うためタイムスタンプをURLの末尾に付与する
			string timestamp = DateTime.Now.ToString ("yyyyMMddHHmmssff");
			string url = string.Format ("{0}?{1}", urlJSON, timestamp);

			Log.D ("キャンペーンURL:" + url);

			WWW www = new WWW (url);
			yield return StartCoroutine (CheckResponseTimeout (www, 5f));

			if (www.error != null) {
				Log.W ("Request error: " + www.error);
			} else if (www.isDone) {
				try {
					ParseCampaignJSON (www.text);
				} catch (Exception) {
					// A reply that is not JSON or lacks a field keeps the cached values.
				}
			}
			www.Dispose ();

			// Reached on error, timeout and bad JSON alike, so the callback does not mean fresh
			// data arrived.
			completeLoadDelegate ();
		}

		private IEnumerator CheckResponseTimeout (WWW www, float timeout)
		{
			var requestTime = Time.time;

			while (! www.isDone) {
				if (Time.time - requestTime < timeout) {
					yield return null;
				} else {
					Log.W ("Request Timeout");
					break;
				}
			}
			yield return null;
		}

		private void ParseCampaignJSON(string json)
		{
			JsonData data = JsonMapper.ToObject (json);

			string start = (string)data["start"];
			string end   = (string)data["end"];
			string lot   = (string)data["lot"];
			string text  = (string)data["text"];

			// A date that fails to parse returns before the writes below, so the four values are
			// replaced together or not at all.
			DateTime dt;
			if (DateTime.TryParse (start, out dt)) {
				start = dt.ToString ("yyyy/MM/dd");
			} else {
				return;
			}
			if (DateTime.TryParse (end, out dt)) {
				end = dt.ToString ("yyyy/MM/dd");
			} else {
				return;
			}
			if (DateTime.TryParse (lot, out dt)) {
				lot = dt.ToString ("yyyy/MM/dd");
			} else {
				return;
			}

			text = text.Replace ("%%start%%", start).Replace ("%%end%%", end).Replace ("%%lot%%", lot);

			PlayerPrefs.SetString (prefKeyStart, start);
			PlayerPrefs.SetString (prefKeyEnd, end);
			PlayerPrefs.SetString (prefKeyLot, lot);
			PlayerPrefs.SetString (prefKeyText, text);

			Log.D (string.Format ("キャンペーン情報 開始日: {0}, 終了日: {1}, 抽選日: {2}", start, end, lot));
			Log.D ("キャンペーン説明テキスト: \n" + text);

			// 取得完了
			isLoaded = true;
			timeLastLoaded = DateTime.Now;
		}
    }
}
