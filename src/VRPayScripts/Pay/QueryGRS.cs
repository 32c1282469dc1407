/*
 * Runs the GRS step that follows a successful sign-in or service-area check, then starts
 * QueryWalletInfo. Each presenter in the chain has this shape: a network check, a bridge command
 * naming its own result method, and a handler that either starts the next presenter or shows the
 * pay-failed dialog and reports the error.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class QueryGRS
    {
        private const string Tag = "QueryGRS";
        private static QueryGRS _instance = new QueryGRS();

        public static QueryGRS GetInstance()
        {
            return _instance;
        }

        public void StartQueryGRS()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Info(Tag, "network is unavailable");
                UIPage.LoadPage<UINetWork>();
                return;
            }

            Log.Info(Tag, TAGMessage.StartQueryGRS);
	        // OnQueryGRSResult is named here as the callback string.
	        StoneBridge.Instance.StartCommandCommon("OnQueryGRSResult", "ACTION_GRS");
        }

        public void OnQueryGRSResult(string message)
        {
            try
            {
                var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                // Any code other than "0", null included, shows the dialog and reports the error.
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "QueryGRS responseCode SUCCESS");

                    QueryWalletInfo.GetInstance().StartQueryWalletInfo();
                }
                else
                {
                    Log.Info(Tag, "QueryGRS responseCode ERROR");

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
