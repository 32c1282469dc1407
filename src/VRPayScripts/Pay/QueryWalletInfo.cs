/*
 * Queries the wallet after the GRS step and moves on to QueryVRSignedShip when the response code
 * is "0". Any other code shows the pay-failed dialog and reports to analytics, while a JSON parse
 * error is only logged.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class QueryWalletInfo
    {
        private const string Tag = "QueryWalletInfo";
        private static QueryWalletInfo _instance = new QueryWalletInfo();

        public static QueryWalletInfo GetInstance()
        {
            return _instance;
        }

        public void StartQueryWalletInfo()
        {
            // With no network the UINetWork page opens and nothing is sent.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Info(Tag, "network is unavailable");
                UIPage.LoadPage<UINetWork>();
                return;
            }

            Log.Info(Tag, TAGMessage.StartQueryWalletInfo);
	        // OnQueryWalletInfoResult is named here as the callback string.
	        StoneBridge.Instance.StartCommandCommon("OnQueryWalletInfoResult", "ACTION_QUERY_WALLET");
        }

        public void OnQueryWalletInfoResult(string message)
        {
            try
            {
	            var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "QueryWalletInfo responseCode SUCCESS");
                    QueryVRSignedShip.GetInstance().StartQueryVRSignedShip();
                }
                else
                {
                    Log.Info(Tag, "QueryWalletInfo responseCode ERROR");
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
