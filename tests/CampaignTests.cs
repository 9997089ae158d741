/*
 * Runs the title, clear and stage-select screens against the local CampaignServer and checks how
 * the campaign button, dialog, icons and apply flow react to its reply. The constructor resets the
 * server's static fields and aims the campaign host at it through WWW_HOSTS, which WWW reads each
 * time a request is made. OpenTitle and ForceLoad hand the server a body, start a read, then pump
 * frames through Reply until the output or a callback shows it ended. Campaign builds reply bodies
 * whose dates are counted from today.
 */
using System;
using System.Collections.Generic;
using Belravio.Campaign;
using Example;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Host;
using ZigZagNyampoo.Manager;

namespace Tests
{
	public class CampaignTests : HostTest
	{
		/// <summary>
		/// The base constructor runs first and starts the program with the campaign host on port 1,
		/// so only the loads this test makes reach the server.
		/// </summary>
		public CampaignTests()
		{
			// The server's fields are static and outlive each test, so all three are reset here.
			CampaignServer.Body = null;
			CampaignServer.Status = 200;
			CampaignServer.Delay = 0;
			// Redirect splits this entry on '=' and ':' into three parts, so requests for
			// campaign.example go over http to the server's loopback port.
			Environment.SetEnvironmentVariable("WWW_HOSTS", "campaign.example=127.0.0.1:" + CampaignServer.Port);
		}

		/// <summary>
		/// Frames in real time until the reply has come, for the five-second time-out counts
		/// game time.
		/// </summary>
		static void Reply(Func<bool> done)
		{
			Host.Paced = true;
			// At most 100 waits of 0.05 s, five seconds in all, and fewer once done() is true.
			for (int i = 0; i < 100 && !done(); i++) {
				Run("wait 0.05");
			}
			Run("wait 0.1");
			// Frames go back to unpaced, as the base constructor set them, for the rest of the
			// test.
			Host.Paced = false;
		}
		static string Day(int days)
		{
			return DateTime.Today.AddDays(days).ToString("yyyy/MM/dd");
		}

		/// <summary>
		/// With Campaign(-1, 1) the lot date is Day(8), seven days after the end; startText
		/// replaces the start date to test a date that can't be read.
		/// </summary>
		static string Campaign(int start, int end, string startText = null)
		{
			return JsonMapper.ToJson(new Dictionary<string, string> {
				{ "start", startText ?? Day(start) },
				{ "end", Day(end) },
				{ "lot", Day(end + 7) },
				{ "text", "From %%start%% to %%end%%, drawn %%lot%%." }
			});
		}

		/// <summary>
		/// Opens the title and waits until the campaign is read or has failed.
		/// </summary>
		void OpenTitle(string body, int status = 200)
		{
			// Searching from this mark ignores what earlier loads printed.
			int mark = Output.Length;
			CampaignServer.Body = body;
			CampaignServer.Status = status;
			Run("load Top");
			Reply(() => Output.IndexOf(status == 200 ? "キャンペーン情報" : "Request error: " + status, mark) >= 0);
		}

		static bool ForceLoad(string body)
		{
			bool loaded = false;
			CampaignServer.Body = body;
			// ForceLoad returns false only when this callback hasn't run by the time Reply gives
			// up.
			CampaignManager.Instance.LoadCampaign(() => loaded = true, true);
			Reply(() => loaded);
			return loaded;
		}

		[Fact]
		public void DuringTheCampaignTheTitleOpensItsDialog()
		{
			OpenTitle(Campaign(-1, 1));
			Run("click ButtonCampaign", "screen");
			Assert.Equal("From " + Day(-1) + " to " + Day(1) + ", drawn " + Day(8) + ".", Find<Text>("CampaignText").text);
			// The title's dialog has no ButtonApply.
			Assert.Null(GameObject.Find("ButtonApply"));
			Run("click ButtonClose", "screen");
			Assert.Null(GameObject.Find("CampaignDialog(Clone)"));

			// Reloading the title makes no new request, while ForceLoad makes exactly one more.
			int requests = CampaignServer.Requests;
			Run("load Top", "screen");
			Assert.NotNull(GameObject.Find("ButtonCampaign"));
			Assert.Equal(requests, CampaignServer.Requests);
			ForceLoad(Campaign(-1, 1));
			Assert.Equal(requests + 1, CampaignServer.Requests);
		}

		[Fact]
		public void AnErrorNoServerOrATimeOutLeavesTheButtonHidden()
		{
			OpenTitle(Campaign(-1, 1), 500);
			Assert.Contains("Request error: 500", Printed());
			Assert.Null(GameObject.Find("ButtonCampaign"));

			// Port 1 refuses the connection, and WWW's catch turns the exception message into the
			// error text.
			Environment.SetEnvironmentVariable("WWW_HOSTS", "campaign.example=127.0.0.1:1");
			int mark = Output.Length;
			Run("load Top");
			Reply(() => Output.IndexOf("Request error: Connection refused", mark) >= 0);
			Assert.Contains("Request error: Connection refused", Printed());
			Assert.Null(GameObject.Find("ButtonCampaign"));

			Environment.SetEnvironmentVariable("WWW_HOSTS", "campaign.example=127.0.0.1:" + CampaignServer.Port);
			CampaignServer.Status = 200;
			// The server sleeps 1000 ms, but the unpaced "wait 5.1" passes five game seconds at
			// once, so the time-out is printed before any answer.
			CampaignServer.Delay = 1000;
			int answered = CampaignServer.Answered;
			Run("load Top", "wait 5.1");
			Assert.Contains("Request Timeout", Printed());
			// Waits for the late answer so that the button is checked after it has arrived.
			Reply(() => CampaignServer.Answered > answered);
			Assert.Null(GameObject.Find("ButtonCampaign"));
			Run("click ButtonStart");
			Assert.NotNull(GameObject.Find("ButtonNormal"));
		}

		[Fact]
		public void AnUnreadableReplyOrDateKeepsTheSavedCampaignAndBothEndDaysCount()
		{
			// A campaign that starts and ends today still shows the button, so both end days
			// count.
			OpenTitle(Campaign(0, 0));
			Assert.NotNull(GameObject.Find("ButtonCampaign"));
			var text = CampaignManager.Instance.GetCampaignText();

			ForceLoad(Campaign(5, 6, "not a date"));
			// Each of these unreadable replies still runs the callback, yet the text and period
			// saved by the first read stay.
			Assert.True(ForceLoad("{\"start\": \"" + Day(5) + "\"}"));
			Assert.True(ForceLoad("{\"start\": null}"));
			Assert.True(ForceLoad("not json"));
			Assert.Equal(text, CampaignManager.Instance.GetCampaignText());
			Assert.True(CampaignManager.Instance.IsDuringCampaign());
			// A campaign starting tomorrow, or one that ended yesterday, is not running.
			ForceLoad(Campaign(1, 2));
			Assert.False(CampaignManager.Instance.IsDuringCampaign());
			ForceLoad(Campaign(-2, -1));
			Assert.False(CampaignManager.Instance.IsDuringCampaign());
		}

		[Fact]
		public void StageHundredShowsTheCampaignIcons()
		{
			OpenTitle(Campaign(-1, 1));
			Run("click ButtonStart", "click ButtonNormal", "click ButtonNext", "click ButtonNext", "click ButtonNext");
			// From page one, three ButtonNext clicks reach stages 76 to 100, where button 25 is
			// stage 100.
			Assert.Equal("CampaignLock", StageImage(25, "ImageType"));
			Run("click ButtonDebugUnlock", "click ButtonNext", "click ButtonNext", "click ButtonNext");
			Assert.Equal("CampaignNotClear", StageImage(25, "ImageType"));
			// Stage 99 keeps its normal icon.
			Assert.Equal("NormalNotClear", StageImage(24, "ImageType"));
		}

		[Fact]
		public void TheClearScreenAppliesWithTheRankingUid()
		{
			OpenTitle(Campaign(-1, 1));
			GameManager.Instance.Mode = GameMode.VeryHard;
			GameManager.Instance.Stage = 100;
			Run("load Clear", "click ButtonCampaign", "screen");
			// ButtonTop is hidden while the campaign dialog is open.
			Assert.Null(GameObject.Find("ButtonTop"));
			Run("click ButtonApply");
			Assert.NotNull(GameObject.Find("ProgressDialog(Clone)"));
			Assert.Null(GameObject.Find("ButtonClose"));
			Run("wait 0.5");
			Assert.Null(GameObject.Find("ProgressDialog(Clone)"));
			// The saved uid is the one the base constructor gives LobiRankingAPIBridge.
			Assert.Equal("a1b2c3d4e5f6", PlayerPrefsManager.LobiUID);
			// The share text carries the uid's first five characters, "a1b2c".
			Assert.Contains("[phone] shareTwitter(激ムズ！ジグザグにゃんぷー げきムズ100クリア！（a1b2c_Android) @campaign_account #ジグザグにゃんぷー, http://short.example/share)", Printed());

			// Once signed out, the uid saved above is still used.
			Kayac.Lobi.SDK.LobiCoreBridge.SignedIn = false;
			Run("click ButtonApply");
			Assert.Contains("（a1b2c_Android)", Printed());

			// An empty saved uid while signed out ends in the error alert.
			PlayerPrefsManager.LobiUID = "";
			Run("click ButtonApply");
			Assert.Contains("[phone] showAlertDialog(エラー, 予期せぬエラーが発生しました。)", Printed());
			Kayac.Lobi.SDK.LobiCoreBridge.SignedIn = true;
			// Signed in but with no uid to read, the apply shows an error and saves nothing.
			Kayac.Lobi.SDK.LobiRankingAPIBridge.Uid = null;
			Run("click ButtonApply", "wait 0.5");
			Assert.Contains("[phone] showAlertDialog(エラー", Printed());
			Assert.Equal("", PlayerPrefsManager.LobiUID);

			Run("click ButtonClose");
			Assert.NotNull(GameObject.Find("ButtonTop"));
			Assert.Null(GameObject.Find("CampaignDialog(Clone)"));
		}
	}
}
