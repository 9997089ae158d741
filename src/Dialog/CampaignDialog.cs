/*
 * Shows the saved campaign text and lets the player share a clear message. Applying needs a Lobi
 * user id; if none is saved, OnClickApply requests the player's own ranking entry and
 * LobiGetRankingCallback stores its uid before calling ApplyCampaign. A progress dialog replaces
 * the overlay while that request runs. When opened through SetCallFromClearDialog, the passed
 * overlay stays hidden until OnClickClose shows it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio.Util;
using Belravio.Campaign;
using Kayac.Lobi.SDK;
using LitJson;
using ZigZagNyampoo.Util;
using ZigZagNyampoo.Manager;

namespace ZigZagNyampoo.Dialog
{
	public class CampaignDialog : MonoBehaviour
	{
		public Text CampaignText;
		public GameObject ButtonApply;
		public GameObject PanelOverlay;
		public GameObject ProgressDialogPrefab;
		public GameObject ScrollViewText;
		public GameObject ScrollBarText;

		GameObject overlayClearDialog = null;
		GameObject ProgressDialog = null;

		void Awake()
		{
			// The text comes from PlayerPrefs through CampaignManager, so it is whatever was last
			// saved, or an empty string if nothing has been.
			CampaignText.text = CampaignManager.Instance.GetCampaignText();
		}

		public void SetCallFromClearDialog(GameObject overlay)
		{
			// Only this path shows the apply button; the text scroll view and its bar are then
			// moved to y -108 and made 700 tall.
			ButtonApply.SetActive(true);

			overlayClearDialog = overlay;
			overlay.SetActive(false);

			RectTransform scrollViewText = ScrollViewText.GetComponent<RectTransform>();
			scrollViewText.anchoredPosition = new Vector2(scrollViewText.anchoredPosition.x, -108);
			scrollViewText.sizeDelta = new Vector2(scrollViewText.sizeDelta.x, 700f);
			RectTransform scrollBarText = ScrollBarText.GetComponent<RectTransform>();
			scrollBarText.anchoredPosition = new Vector2(scrollBarText.anchoredPosition.x, -108);
			scrollBarText.sizeDelta = new Vector2(scrollBarText.sizeDelta.x, 700f);
		}

		public void OnClickApply()
		{
			Log.D("Click Apply");
			Singleton<SoundManager>.Instance.PlaySE(Sound.SEButton);

			if (string.IsNullOrEmpty(PlayerPrefsManager.LobiUID)) {
				if (LobiCoreBridge.IsSignedIn()) {
					ShowProgressDialog();
					// The string argument matches the name of LobiGetRankingCallback below, which
					// handles the reply; one row starting from the player is requested.
					LobiRankingAPIBridge.GetRanking(name,
													"LobiGetRankingCallback",
													"count_clear",
													LobiRankingAPIBridge.RankingRange.All,
													LobiRankingAPIBridge.RankingCursorOrigin.Self,
													1,
													1);
				} else {
					ShowLobiError();
				}
			} else {
				ApplyCampaign();
			}
		}

		public void OnClickClose()
		{
			Log.D("Click Close");
			Singleton<SoundManager>.Instance.PlaySE(Sound.SEButton);

			if (overlayClearDialog != null) {
				overlayClearDialog.SetActive(true);
			}

			// ダイアログを閉じる
			Destroy(this.gameObject);
		}

	    private void ApplyCampaign()
	    {
	        // Only the first five characters of the uid go into the message; a shorter uid is used
	        // as is, and a null one becomes empty.
	        var uId = PlayerPrefsManager.LobiUID ?? "";
	        if (uId.Length > 5)
	        {
	            uId = uId.Substring(0, 5);
	        }
	        
	        var mode = "";
	        
	        // A mode with no case here leaves the label empty.
	        switch (Singleton<GameManager>.Instance.Mode)
	        {
	            case GameMode.Normal:
	                mode = "ふつう";
	                break;
	            case GameMode.Hard:
	                mode = "ちょいムズ";
	                break;
	            case GameMode.VeryHard:
	                mode = "げきムズ";
	                break;
	            case GameMode.SuperHard:
	                mode = "ちょ〜げきムズ";
	                break;
	        }
	        
	        var text = string.Format("激ムズ！ジグザグにゃんぷー {0}{1}クリア！（{2}_{3}) @campaign_account #ジグザグにゃんぷー",
	                                  mode,
	                                  Singleton<GameManager>.Instance.Stage,
	                                  uId,
	                                  "Android");
	        
	        NativePlugin.ShareTwitter(text, "http://short.example/share");
	    }

		private void LobiGetRankingCallback(string message)
		{
			Log.D("LobiGetRankingCallback: " + message);

			string uid = null;
			JsonData json = JsonMapper.ToObject(message);
			var statusCode = (string)json["status_code"];

			// Any status other than "0", or a reply without self_order or uid, leaves uid null and
			// ends in the error alert.
			if (statusCode == "0") {
				var result = json["result"];
				if (JSONUtil.JsonDataContainsKey(result, "self_order")) {
					var self = result["self_order"];
					// 自分はランキング外ですが、uidは取得できます
					if (JSONUtil.JsonDataContainsKey(self, "uid")) {
						uid = (string)self["uid"];
						PlayerPrefsManager.LobiUID = uid;
						Log.D("Lobi uid: " + uid);
					}
				}
			}

			// The progress dialog is removed before either outcome, so the overlay comes back in
			// both cases.
			HideProgressDialog();

			if (string.IsNullOrEmpty(uid)) {
				ShowLobiError();
			} else {
				ApplyCampaign();
			}
		}

		private void ShowLobiError()
		{
			NativePlugin.ShowAlertDialog("エラー", "予期せぬエラーが発生しました。");
		}

		private void ShowProgressDialog()
		{
			PanelOverlay.SetActive(false);

			ProgressDialog = Instantiate(ProgressDialogPrefab);
		}

		private void HideProgressDialog(){
			PanelOverlay.SetActive(true);

			Destroy(ProgressDialog);
		}

	}
}
