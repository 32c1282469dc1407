/*
 * Holds the fixed names the checkout looks things up by: a prefab path for each UI page, the asset
 * bundle file names loaded at start, and font names. All are static readonly strings read by other
 * classes, and nothing here changes at run time.
 */
using UnityEngine;

public class GlobalConfigs
{
    #region CommonUI
    public static readonly string UIRoot = "Prefabs/UI/Root";

    public static readonly string UIMessageDialog = "Prefabs/UI/MessageDialog";
    public static readonly string UILoading = "Prefabs/UI/Loading";
    public static readonly string UINoNetwork = "Prefabs/UI/NoNetwork";
    public static readonly string UIPayFailed = "Prefabs/UI/PayFailed";
    public static readonly string UIPaying = "Prefabs/UI/Paying";
	/// <summary>
	/// UIPayingBuffer is a bare name without the Prefabs/UI prefix that its neighbours carry.
	/// </summary>
	public static readonly string UIPayingBuffer = "Paying";
    public static readonly string UIPayingNew = "Prefabs/UI/PayingTest";
    public static readonly string UIPassWord = "Prefabs/UI/Password";
    public static readonly string UIPaySuccess = "Prefabs/UI/PaySuccess";
    public static readonly string UIPrivate = "Prefabs/UI/Private";
    public static readonly string UIProtocol = "Prefabs/UI/Protocol";
    public static readonly string UIQuitPay = "Prefabs/UI/QuitPay";
	public static readonly string UIToast = "Prefabs/UI/Toast";
	public static readonly string UITest = "Prefabs/UI/UITest";
	public static readonly string UIScroll = "Prefabs/UI/UIScroll";
    #endregion

    #region AssetBundles

    /// <summary>
    /// The full list handed to AssetBundleMgr.LoadAssetBundles in GameMgr.Start; add a bundle here
    /// for it to be loaded with the rest.
    /// </summary>
    public static readonly string[] AssetBundles = {"uiprefab.unity3d", "atlas.unity3d", "jsons.unity3d", "fonts.unity3d"};

    /// <summary>
    /// UIPrefab, Atlas and Fonts repeat entries of AssetBundles so a single bundle can be named on
    /// its own; keep both in step when a bundle file is renamed.
    /// </summary>
    public static readonly string UIPrefab = "uiprefab.unity3d";
    public static readonly string Atlas = "atlas.unity3d";
    public static readonly string Fonts = "fonts.unity3d";

    #endregion
    
    #region Fonts

    public static readonly string HYQiHei_50S = "HYQiHei-50S";
    public static readonly string HYQiHei_60S = "HYQiHei-60S";
    public static readonly string Roboto_Bold = "Roboto-Bold";
    public static readonly string Roboto_Medium = "Roboto-Medium";

    #endregion
}
