/*
 * Contract for objects whose reference count changes through Retain and Release.
 */
using UnityEngine;

//引用计数对象
namespace LightCore
{
    public interface IRefCounter
    {
        int RefCount { get; }
        void Retain(object refOwner = null);
        void Release(object refOwner = null);
    }
}
