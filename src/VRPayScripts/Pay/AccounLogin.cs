/*
 * Signs the user in through StoneBridge and branches on the reply. A signed-in account inside the
 * service area moves on to QueryGRS, one outside it gets a region-mismatch dialog, and a failed
 * sign-in gets an error dialog. The reply arrives as a JSON string in OnAccountLoginResult, whose
 * name is passed with the command as a string.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;


namespace VRPayScripts.Pay
{
    public class AccounLogin
    {
        private const string Tag = "LoginAccount";
        private static AccounLogin _instance = new AccounLogin();

        public static AccounLogin GetInstance()
        {
            return _instance;
        }

        public void StartLoginAccount()
        {
            // Reachability is checked before anything is sent; with no network the UINetWork page
            // opens and the chain stops here.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Log.Info(Tag, "network is unavailable");
                UIPage.LoadPage<UINetWork>();
                return;
            }

            Log.Info(Tag, TAGMessage.StartLoginAccount);
            // The first argument must match OnAccountLoginResult exactly, since the callback is
            // named only by this string.
            StoneBridge.Instance.StartCommandCommon("OnAccountLoginResult", "ACTION_LOGIN_ACCOUNT");
        }

        public void OnAccountLoginResult(string message)
        {
            try
            {
                var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                // responseCode is compared with SUCCESS, the string "0"; a missing field leaves it
                // null and takes the error branch without throwing, since SUCCESS.Equals(null) is false.
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "LoginAccount responseCode SUCCESS");
                    // message carries the service-area flag as text, and only the exact lowercase
                    // "true" continues.
                    if ("true".Equals(unity.message))
                    {
                        Log.Info(Tag, "LoginAccount success and service land is true");
                        /** 账号登录成功，且属于VRPay的服务落地范围,开始走queryGRS. */
                        QueryGRS.GetInstance().StartQueryGRS();
                    }
                    else
                    {
                        Log.Info(Tag, "LoginAccount success but service land is false");

			            // The localized text is fetched synchronously by its resource key before
			            // the dialog opens, so the dialog gets finished text.
			            string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_country_code_error");

                        /** 账号登录成功，但不属于VRPay的服务落地范围,提示 ”您的账号地区与签约应用市场地区不一致，请联系应用市场“ 等内容 */
                        UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                        dialog.SetContent(msg, Constant.CodeCountryError);
                    }
                }
                else
                {
                    Log.Info(Tag, "LoginAccount responseCode ERROR");
		            string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_LoginNote");
		            Log.Info(Tag,msg);

                    /** 账号登录失败，则提示系统错误，退出收银台. */
                    UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                    dialog.SetContent(msg, Constant.CodeCommonError);
                }
            }
            catch (Exception e)
            {
                // A parse failure is only logged and no dialog opens.
                Log.Info(Tag, "JSONException " + e);
            }
        }
    }
}
