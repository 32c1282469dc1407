/*
 * Loads the asset bundles from StreamingAssets and finds objects and sprites in them by name. An
 * atlas is a group of sprites inside a bundle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundleMgr
{
    private const string Tag = "AssetBundleMgr";
    private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    public static void LoadAssetBundles(string[] names, Action<object> onLoaded)
    {
        for (int i = 0; i < names.Length; i++)
        {
            AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, names[i]));
            if (bundle == null)
            {
                Log.Info(Tag, names[i] + " is not exist");
            }
            bundles[names[i]] = bundle;
        }

        if (onLoaded != null)
        {
            onLoaded(bundles);
        }
    }

    public static T FindObject<T>(string bundleName, string objectName) where T : UnityEngine.Object
    {
        AssetBundle bundle;
        if (bundles.TryGetValue(bundleName, out bundle) && bundle != null)
        {
            return bundle.LoadAsset<T>(objectName);
        }
        return null;
    }

    public static Sprite FindSprite(string bundleName, string atlasName, string spriteName)
    {
        Sprite[] sprites = FindSprites(bundleName, atlasName, spriteName);
        return sprites != null && sprites.Length > 0 ? sprites[0] : null;
    }

    /// <summary>
    /// The sprites of the atlas; with a sprite name, only those of that name.
    /// </summary>
    public static Sprite[] FindSprites(string bundleName, string atlasName, string spriteName)
    {
        AssetBundle bundle;
        if (!bundles.TryGetValue(bundleName, out bundle) || bundle == null)
        {
            return null;
        }

        Sprite[] sprites = bundle.LoadAssetWithSubAssets<Sprite>(atlasName);
        return spriteName == null ? sprites : Array.FindAll(sprites, s => s.name == spriteName);
    }
}
