using UnityEngine;

namespace HVRCORE
{
    /// <summary>
    /// 按键状态（主要用于解决 按键长按判断问题）
    /// </summary>
    enum KeyStatus
    {
        ///<summary>表示按键刚按下</summary>
        KeyDown = 0,

        ///<summary>表示按键刚弹起</summary>
        KeyUp,

        ///<summary>表示按键一直在按着状态</summary>
        KeyPressed,

        ///<summary>表示按键持续处于未按下状态</summary>
        KeyRelease,
    }

}
