/*
 * Caches the icon sprites of the "payType" group in the atlas bundle and looks them up by pay
 * type. Init must run before GetImageByEntity, which otherwise finds nothing. Dispose clears the
 * cache and drops it.
 */
using System.Collections.Generic;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

/**
 * 支付方式ICON图片加载
 */
public class EntityResUtil
{
    //key = payType
    private static Dictionary<string, Sprite> iconDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// 页面先调用初始化加载，方便后续获取
    /// </summary>
    public static void Init()
    {
        // Each sprite is keyed by the text after its last underscore, so "icon_pay_wechat" is
        // stored as "wechat". A later sprite with the same suffix overwrites an earlier one.
        var sprites = AssetBundleMgr.FindSprites("atlas.unity3d", "payType", null);
        if (sprites != null)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                var name = sprites[i].name;
                var nameArr = name.Split('_');
                if (nameArr != null)
                {
                    name = nameArr[nameArr.Length - 1];
                    iconDic[name] = sprites[i];
                }
            }
        }
    }

    /// <summary>
    /// 根据资源文件名获取图片资源
    /// </summary>
    /// <param name="payType"></param>
    public static Sprite GetImageByEntity(PayTypeEntity payType = null)
    {
        // GetName turns the entity into an icon key. A key with no cached sprite gives null.
        if (payType == null) return null;

        var iconName = GetName(payType);
        Sprite icon;
        if (iconDic.TryGetValue(iconName, out icon))
        {
            return icon;
        }

        return null;
    }

    /**
     * 取PayTypeEntity的实体取得对应的图片文件名
     */
    private static string GetName(PayTypeEntity payType = null)
    {
        // Three pay type codes map to fixed icon names; any other code uses the entity's cardName
        // as the key.
        switch (payType.payType)
        {
            case "5": //注意这里取的resouce里对应的icon的名字
                return "airpay";
            case "17":
                return "wechat";
            case "1":
                return "huabi";
            default:
                return payType.cardName;
        }
    }

    /// <summary>
    /// 销毁资源
    /// </summary>
    public static void Dispose()
    {
        iconDic.Clear();
        iconDic = null;
    }
}
