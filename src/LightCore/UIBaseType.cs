/*
 * Lists the two UI base kinds: a full page and a pop-up window.
 */
using UnityEngine;
using LightCore;

namespace LightCore
{
    public enum UIBaseType
    {
        Page,
        PopWindow,
    }
}
