/*
 * Asks the native side, through StoneBridge, to check whether the device is rooted, and handles
 * the JSON reply in OnRootCheckResult. On a success response, the reply's extra field becomes
 * DataCenter.language. A message of "true" then loads UIRoot, and any other message loads
 * UILoading and starts the account login. Error codes and parse failures are only logged.
 */
using System;
using UnityEngine;
using VRPayScripts.Common;
using VRPayScripts.Pay;

/// <summary>
/// ROOT校验处理
/// </summary>
public class RootChecker
{
	private const string Tag = "RootChecker";

	/// <summary>
	/// Created eagerly, but the constructor is public, so other instances can still be made.
	/// </summary>
	private static RootChecker _instance = new RootChecker();

	public static RootChecker GetInstance()
	{
		return _instance;
	}

	public RootChecker()
	{

	}

	/// <summary>
	/// 启动ROOT校验
	/// </summary>
	public void StartRootCheck()
	{
        Log.Info(Tag, TAGMessage.StartRootCheck);
        // The first argument matches the name of the callback method below that receives the
        // result.
        StoneBridge.Instance.StartCommandCommon("OnRootCheckResult", "ACTION_CHECK_DEVICE_ROOT");
	}
	/// <summary>
	/// ROOT校验回调函数
	/// </summary>
	/// <param name="message"></param>
	public void OnRootCheckResult(string message)
	{
        try
        {
            InnerUnityEntiny innerRootMsg = JsonUtility.FromJson<InnerUnityEntiny>(message);
            // SUCCESS is the receiver of Equals, so a null responseCode falls to the error branch
            // instead of throwing.
            if (InnerUnityEntiny.SUCCESS.Equals(innerRootMsg.responseCode))
            {
                DataCenter.language = innerRootMsg.extra;
                Log.Info(Tag, "RootCheck responseCode SUCCESS", false);
                // Only the exact, case-sensitive string "true" counts; a null or any other message
                // takes the login path.
                if("true".Equals(innerRootMsg.message))
                {
                    Log.Info(Tag, "RootCheck message true", false);
                    LightCore.UIPage.LoadPage<UIRoot>();
                }
                else
                {
                    Log.Info(Tag, "RootCheck message false", false);
                    LightCore.UIPage.LoadPage<UILoading>();
                    AccounLogin.GetInstance().StartLoginAccount();
                }
            }
            else
            {
                Log.Info(Tag, "RootCheck responseCode ERROR", false);
            }
        }
        catch (Exception e)
        {
            Log.Info(Tag, "RequestPermission JSONException " + e);
        }
	}
}
