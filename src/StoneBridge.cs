/*
 * Sends commands from Unity to a native Android singleton and receives its replies. Outgoing calls
 * go through StartCommand, which names a callback object and method for a later reply, or through
 * StartCommandSync, which returns the native answer as a string. Both create the Java object on
 * first use and reuse it afterwards. The On...Result methods are the reply entry points: each logs
 * its tag and hands the raw message string, unparsed, to a per-feature singleton or to the current
 * password page. Instance stays null until a StoneBridge component has run Awake.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Pay;

public class StoneBridge : MonoBehaviour
{
    private const string Tag = "StoneBridge";
    private const string StoneCommon = "StoneCommon";
    /// <summary>
    /// Holds the last StoneBridge to run Awake, so a second component would replace the first.
    /// </summary>
    private static StoneBridge _instance;

    private AndroidJavaClass bridgeClazz = null;
    private AndroidJavaObject bridgeClazzObj = null;
    private const string javaClassName = "com.galvorio.pay.vrpay.stone.StoneBridge";

    public static StoneBridge Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        Log.Info(Tag, "awake");
        _instance = this;
    }
    /// <summary>
    /// 生成StoneBridge 的android调用类和对象
    /// </summary>
    private void InitBridge()
    {
        // Any failure, such as a missing Java class, is swallowed and leaves bridgeClazzObj null,
        // so commands do nothing and the next call tries again.
        try
        {
            if (null == bridgeClazz)
            {
                bridgeClazz = new AndroidJavaClass(javaClassName);
            }
            Log.Info(Tag, "InitBridge");
            bridgeClazzObj = bridgeClazz.CallStatic<AndroidJavaObject>("getInstance");
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Replies go to the object named StoneCommon, and this overload sends an empty string as
    /// parameters.
    /// </summary>
    public void StartCommandCommon( string methodName, string actionUri)
    {
        StartCommand(StoneCommon, methodName, actionUri, string.Empty);
    }

    public void StartCommandCommon(string methodName, string actionUri, string paramsFromUnity)
    {
        StartCommand(StoneCommon, methodName, actionUri,paramsFromUnity);
    }
    /// <summary>
    /// 调用android的startCommond方法
    /// </summary>
    /// <param name="actionUri">ACTIONURL</param>
    /// <param name="paramsFromUnity">传入string类型的数据</param>
    public void StartCommand(string actionUri, string paramsFromUnity = null)
    {
        // Null object and method names mean this command has no callback target.
        StartCommand(null, null, actionUri, paramsFromUnity);
    }


    public void StartCommand(string gameObjectName, string methodName, string actionUri)
    {
            // Unlike StartCommandCommon, the missing parameters go across as null rather than as
            // an empty string.
            StartCommand(gameObjectName, methodName, actionUri, null);
    }

    /// <summary>
    /// 调用android的startCommond方法
    /// </summary>
    /// <param name="gameObjectName">回调的类对象</param>
    /// <param name="methodName">回调的方法名称</param>
    /// <param name="actionUri">ACTIONURL</param>
    /// <param name="paramsFromUnity">传入string类型的数据</param>
	public void StartCommand(string gameObjectName, string methodName, string actionUri, string paramsFromUnity)
    { 
        if (null == bridgeClazzObj)
        {
            InitBridge();       
        }

        // If initialisation failed, the call is skipped and the caller gets neither an error nor a
        // callback.
        if (null != bridgeClazzObj)
        {
            bridgeClazzObj.Call("startCommand", gameObjectName,methodName, actionUri, paramsFromUnity);
        }
    }

    /// <summary>
    /// 调用android的startCommond方法，需要返回值
    /// </summary>
    /// <param name="actionUri">ACTIONURL</param>
    /// <param name="paramsFromUnity1">传入string类型的数据</param>
    /// <param name="paramsFromUnity2">传入string类型的数据</param>
    /// <returns></returns>
    public string StartCommandSync(string actionUri, string paramsFromUnity1,string paramsFromUnity2)
    {
        // Returns null when the bridge cannot be created, so callers must handle null as well as
        // the native result.
        string str = null;
        if (null == bridgeClazzObj)
        {
            InitBridge();
        }

        if (null != bridgeClazzObj)
        {
            // The Java method is matched by its arguments, so this three-string call reaches a
            // different startCommandSync signature than the two-argument overload below.
            str = bridgeClazzObj.Call<String>("startCommandSync", actionUri, paramsFromUnity1,paramsFromUnity2);
        }
        return str;
    }

    /// <summary>
    /// android startCommond方法，需要返回值
    /// </summary>
    /// <param name="actionUri">ACTIONURL</param>
    /// <param name="paramsFromUnity">传入string类型的数据</param>
    /// <returns></returns>
    public string StartCommandSync(string actionUri, string paramsFromUnity)
    {
        string str = null;
        if (null == bridgeClazzObj)
        {
            InitBridge();
        }

        if (null != bridgeClazzObj)
        {
            str = bridgeClazzObj.Call<String>("startCommandSync", actionUri, paramsFromUnity);
        }
        return str;
    }

    /// <summary>
    /// 退出支付页面，返回exitCode回退页面值
    /// </summary>
    /// <param name="exitCode">退出码</param>
    public void Quit(string exitCode)
    {
        Log.Info(Tag, "ACTION_EXIT_PAY");
        // The call is synchronous, so the exit code has been handed over before Quit returns; the
        // native reply is discarded.
        StartCommandSync(Constant.ACTION_EXIT_PAY, exitCode);
    }


    /// <summary>
    /// These public reply methods match the method names passed to StartCommand; each logs and
    /// forwards the message without inspecting it.
    /// </summary>
    public void OnRequestPermissionResult(string message)
    {
        Log.Info(Tag, "OnRequestPermissionResult");
        RequestPermission.GetInstance().OnRequestPermissionResult(message);
    }

    public void OnRootCheckResult(string message)
    {
        Log.Info(Tag, TAGMessage.RootCheckBack);
        RootChecker.GetInstance().OnRootCheckResult(message);
    }

    public void OnAccountLoginResult(string message)
    {
        Log.Info(Tag, TAGMessage.LoginAccountBack);
        AccounLogin.GetInstance().OnAccountLoginResult(message);
    }



    public void OnCheckServiceLandResult(string messaga)
    {
        Log.Info(Tag, "OnCheckServiceLandResult");
        MatchServiceLand.GetInstance().OnCheckServiceLandResult(messaga);
    }


    public void OnQueryGRSResult(string message)
    {
        Log.Info(Tag, TAGMessage.QueryGRSBack);
        QueryGRS.GetInstance().OnQueryGRSResult(message);
    }

    public void OnQueryWalletInfoResult(string message)
    {
        Log.Info(Tag, TAGMessage.QueryWalletInfoBack);
        QueryWalletInfo.GetInstance().OnQueryWalletInfoResult(message);
    }

    public void OnQueryVRSignedShipResult(string message)
    {
        Log.Info(Tag, TAGMessage.QueryVRSignedShipBack);
        QueryVRSignedShip.GetInstance().OnQueryVRSignedShipResult(message);
    }

    public void OnDevelopSignResult(string message)
    {
        Log.Info(Tag, TAGMessage.DevelopSignBack);
        DevelopSign.GetInstance().OnDevelopSignResult(message);
    }

    public void OnQueryConfigDictResult(string message)
    {
        Log.Info(Tag, TAGMessage.QueryConfigDictBack);
        QueryConfigDict.GetInstance().OnQueryConfigDictResult(message);
    }

    public void OnGetPayInfoResult(string message)
    {
        Log.Info(Tag, TAGMessage.GetPayInfoBack);
        QueryPayInfo.GetInstance().OnGetPayInfoResult(message);
    }

    public void OnCallPayInterfaceResult(string message)
    {
        Log.Info(Tag, TAGMessage.CallPayInterfaceBack);
        // A pay-interface result is delivered only while the password page is showing; on any
        // other page it is dropped.
        if (UIPage.CurrentPage is UIPassWord)
        {
            UIPassWord pwd = UIPage.CurrentPage as UIPassWord;
            pwd.OnCallPayInterfaceResult(message);
        }
    }

    public void OnQueryPayResult(string message)
    {
        Log.Info(Tag, TAGMessage.QueryPayResultBack);
        if (UIPage.CurrentPage is UIPassWord)
        {
            UIPassWord pwd = UIPage.CurrentPage as UIPassWord;
            pwd.OnQueryPayResult(message);
        }
        else
        {
            QueryPayResult.GetInstance().OnQueryPayResult(message);
        }
    }
}
