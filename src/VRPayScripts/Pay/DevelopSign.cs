/*
 * Runs the developer signing check that follows QueryVRSignedShip and, on success, moves on to
 * QueryConfigDict. A failure shows the localized pay-failed text with a code picked from the
 * reply's message and reports the error to analytics under the cashier page id.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class DevelopSign
    {
        private const string Tag = "DevelopSign";
        private static DevelopSign _instance = new DevelopSign();

        public static DevelopSign GetInstance()
        {
            return _instance;
        }

        public void StartDevelopSign()
        {
            // With no network the UINetWork page opens and nothing is sent.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Info(Tag, "network is unavailable");
                UIPage.LoadPage<UINetWork>();
                return;
            }

            Log.Info(Tag, TAGMessage.StartDevelopSign);
            // OnDevelopSignResult is named here as a string, so renaming that method breaks the
            // callback.
            StoneBridge.Instance.StartCommandCommon("OnDevelopSignResult", "ACTION_DEVELOP_SIGN");
        }

        public void OnDevelopSignResult(string message)
        {
            try
            {
                var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "DevelopSign responseCode SUCCESS");
                        QueryConfigDict.GetInstance().StartQueryDictionary();
                }
                else
                {
                    Log.Info(Tag, "DevelopSign responseCode ERROR");

                    string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_fail");

                    UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();

                    // A message of "1" or "2" gives dialog code "30001"; any other value, null
                    // included, gives "-1". Example: message "2" gives 30001, and message "3"
                    // gives -1.
                    if ("1".Equals(unity.message) || "2".Equals(unity.message))
                    {
                        dialog.SetContent(msg, Constant.CodeParamError);
                    }
                    else
                    {
                        dialog.SetContent(msg, Constant.CodeCommonError);
                    }

                    // Reported after the dialog opens, with the same localized text as the error
                    // tip.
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
