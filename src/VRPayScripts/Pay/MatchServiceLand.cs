/*
 * Asks the platform whether the signed-in account falls inside the service area and, if the reply
 * says "true", starts QueryGRS, the same next step LoginAccount takes. Unlike LoginAccount it
 * opens no dialog for a false flag or an error response; those outcomes are only logged.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class MatchServiceLand
    {
        private const string Tag = "MatchServiceLand";
        private static MatchServiceLand _instance = new MatchServiceLand();

        public static MatchServiceLand GetInstance()
        {
            return _instance;
        }

        public void CheckServiceLand()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Info(Tag, "network is unavailable");
                UIPage.LoadPage<UINetWork>();
                return;
            }

            Log.Info(Tag, "CheckServiceLand");
	        // OnCheckServiceLandResult must keep this exact name, because the callback is given to
	        // the bridge as a string.
	        StoneBridge.Instance.StartCommandCommon("OnCheckServiceLandResult", "ACTION_MATCH_SERVICE_LAND");
        }

        public void OnCheckServiceLandResult(string message)
        {
            try
            {
	            var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                // Only responseCode "0" together with message "true" moves the chain on; every
                // other reply ends it here.
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "CheckServiceLand responseCode SUCCESS");
                    if ("true".Equals(unity.message))
                    {
                        /** 账号登录成功，且属于VRPay的服务落地范围. */
                        Log.Info(Tag, "CheckServiceLand message true");
                        QueryGRS.GetInstance().StartQueryGRS();
                    }
                    else
                    {
                        Log.Info(Tag, "CheckServiceLand message false");
                        /** 账号登录成功，但不属于VRPay的服务落地范围. */
                    }
                }
                else
                {
                    Log.Info(Tag, "CheckServiceLand responseCode ERROR");
                }
            }
            catch (Exception e)
            {
                Log.Info(Tag, "JSONException " + e);
            }
        }
    }
}
