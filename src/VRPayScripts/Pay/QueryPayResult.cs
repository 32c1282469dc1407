/*
 * Asks the platform for the outcome of a payment and shows either the success page or a dialog
 * with the returned description. The reply's message is itself JSON for an EventCode whose
 * eventFlag picks the branch. An error response code or a parse failure is only logged, so neither
 * opens a page.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class QueryPayResult
    {
        private const string Tag = "QueryPayResult";
        private static QueryPayResult _instance = new QueryPayResult();

        public static QueryPayResult GetInstance()
        {
            return _instance;
        }

        public void StartQueryPayResult()
        {
            Log.Info(Tag, TAGMessage.StartQueryPayResult);
        	// OnQueryPayResult is named here as the callback string.
        	StoneBridge.Instance.StartCommandCommon("OnQueryPayResult", "ACTION_PAY_RESULT_QUERY");
        }

        public void OnQueryPayResult(string message)
        {
            Log.Info(Tag, "OnQueryPayResult");
            try
            {
                var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "QueryPayResult Success");
                    var eventCode = JsonUtility.FromJson<EventCode>(unity.message);
                    // A null EventCode falls through and nothing is shown.
                    if (eventCode != null)
                    {
                        if (eventCode.eventFlag)
                        {
                            Log.Info(Tag, "PayResultImpl onActiveEvent success");
                            UIPage.LoadPage<UIPaySuccess>();
                        }
                        else
                        {
                            Log.Info(Tag, "PayResultImpl onActiveEvent else");
                            UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                            // returnDesc from the reply is shown as it comes, not a localized
                            // resource like the other error dialogs.
                            dialog.SetContent(eventCode.returnDesc, Constant.CodeCommonError);
                        }
                    }
                }
                else
                {
                    Log.Info(Tag, "QueryPayResult Failed");
                }
            }
            catch (Exception e)
            {
                Log.Info(Tag, "JSONException " + e);
            }
        }
    }
}
