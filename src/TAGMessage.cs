/*
 * Names each step of the checkout chain as a Start and Back pair, from the root check through
 * login, the GRS query, wallet, VR signing, developer signing and the config dictionary to pay
 * info and the pay result. The presenters pass the Start names to Log.Info as they begin a step.
 * Each value equals its field name, so a log line can be traced straight back to its constant.
 */
using UnityEngine;

public class TAGMessage
{
    public static readonly string StartRootCheck = "StartRootCheck";
    public static readonly string RootCheckBack = "RootCheckBack";
    public static readonly string StartLoginAccount = "StartLoginAccount";
    public static readonly string LoginAccountBack = "LoginAccountBack";
    public static readonly string StartQueryGRS = "StartQueryGRS";
    public static readonly string QueryGRSBack = "QueryGRSBack";
    public static readonly string StartQueryWalletInfo = "StartQueryWalletInfo";
    public static readonly string QueryWalletInfoBack = "QueryWalletInfoBack";
    public static readonly string StartQueryVRSignedShip = "StartQueryVRSignedShip";
    public static readonly string QueryVRSignedShipBack = "QueryVRSignedShipBack";
    public static readonly string StartDevelopSign = "StartDevelopSign";
    public static readonly string DevelopSignBack = "DevelopSignBack";
    public static readonly string StartQueryConfigDict = "StartQueryConfigDict";
    public static readonly string QueryConfigDictBack = "QueryConfigDictBack";
    /// <summary>
    /// GetPayInfo has no Start prefix; QueryPayInfo.GetPayInfo logs it as it sends its command.
    /// </summary>
    public static readonly string GetPayInfo = "GetPayInfo";
    public static readonly string GetPayInfoBack = "GetPayInfoBack";
    public static readonly string CallPayInterface = "CallPayInterface";
    public static readonly string CallPayInterfaceBack = "CallPayInterfaceBack";
    public static readonly string StartQueryPayResult = "StartQueryPayResult";
    public static readonly string QueryPayResultBack = "QueryPayResultBack";
}
