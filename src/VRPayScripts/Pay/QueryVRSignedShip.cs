/*
 * Queries the VR subscription after the wallet step and, on success, starts DevelopSign. A failure
 * shows the localized pay-failed text with code "-1" and reports it under the cashier page id;
 * with no network it shows UINetWork and the chain halts.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class QueryVRSignedShip
    {
        private const string Tag = "QueryVRSignedShip";
        private static QueryVRSignedShip _instance = new QueryVRSignedShip();

        public static QueryVRSignedShip GetInstance()
        {
            return _instance;
        }

        public void StartQueryVRSignedShip()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Info(Tag, "network is unavailable");
                UIPage.LoadPage<UINetWork>();
                return;
            }

            Log.Info(Tag, TAGMessage.StartQueryVRSignedShip);
	        // OnQueryVRSignedShipResult is named here as the callback string, so both must stay in
	        // step.
	        StoneBridge.Instance.StartCommandCommon("OnQueryVRSignedShipResult", "ACTION_QUERY_VR_SUBSCRIBE");
        }

        public void OnQueryVRSignedShipResult(string message)
        {
            try
            {
	            var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "QueryVRSignedShip responseCode SUCCESS");
                    DevelopSign.GetInstance().StartDevelopSign();
                }
                else
                {
                    Log.Info(Tag, "QueryVRSignedShip responseCode ERROR");
                    string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_fail");
                    UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                    dialog.SetContent(msg, Constant.CodeCommonError);
                    // Reported after the dialog opens, with the dialog's own text as the error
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
