/*
 * Fetches the configuration dictionary after developer signing and, on success, hands off to
 * QueryPayInfo.GetPayInfo to load the cashier data. On failure it shows the pay-failed text and
 * reports it under the cashier page id; with no network it shows UINetWork and sends nothing.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
	public class QueryConfigDict
	{
		private const string Tag = "QueryDictionary";
		private static QueryConfigDict _instance = new QueryConfigDict();

		public static QueryConfigDict GetInstance()
		{
			return _instance;
		}

		public void StartQueryDictionary()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Log.Info(Tag, "network is unavailable");
				UIPage.LoadPage<UINetWork>();
				return;
			}
				
			Log.Info(Tag, TAGMessage.StartQueryConfigDict);
			// OnQueryConfigDictResult is named here as the callback string, so both names must
			// stay in step.
			StoneBridge.Instance.StartCommandCommon("OnQueryConfigDictResult", "ACTION_QUERY_CONFIG_DICT");
		}

		public void OnQueryConfigDictResult(string message)
		{
			try
			{
				var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
				if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
				{
					Log.Info(Tag, "QueryDictionary responseCode SUCCESS");

					QueryPayInfo.GetInstance().GetPayInfo();
				}
				else
				{
					Log.Info(Tag, "QueryDictionary responseCode ERROR");

					string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_fail");
					UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
					dialog.SetContent(msg, Constant.CodeCommonError);


					ReportBiData.GetInstance()
						.ExcuteReportErrors(ReportBiData.IAP_PAYMENT_CASHIER, msg);
				}
			}
			catch (Exception e)
			{
				Log.Info(Tag, "JSONException " + e);
			}
		}
	}
}
