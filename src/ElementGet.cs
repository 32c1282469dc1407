/*
 * Looks up a child Transform by relative path and returns its component of type T, logging the
 * path under the caller's tag and returning null when that child does not exist.
 */
using UnityEngine;

/// <summary>
/// 取得UI元素的统一调用方法，便于修改过程对调用的影响
/// </summary>
public static class ElementGet
{
    /// <summary>
    /// 根据Path映射对应Transform下的组件，tfm处为Main节点，path为相对于该节点的路径，TAG为当前需要的映射UI组件
    /// </summary>
    /// <typeparam name="T">Type</typeparam>
    /// <param name="tfm"></param>
    /// <param name="path"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static T GetItemByPath<T>(this Transform tfm, string path, string tag) where T : Component
    {
        Transform tra = tfm.Find(path);
        if (null != tra) return tra.GetComponent<T>();

        Log.Info(tag, path + " is not exist");
        return null;
    }
}
