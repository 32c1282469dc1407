/*
 * Stand-in for the headset's VR SDK, which these machines lack: the controller's events as plain
 * static delegates that the host raises, the two controllers, and the head camera the SDK lays out.
 */
using System;
using UnityEngine;

public class HVRController
{
    public static Action SwipeUpEvent;
    public static Action SwipeDownEvent;
    public static Action BtnHomeDown;
    public static Action BtnHomePressed;
    public static Action BtnHomeUp;

    public static HVRCORE.IController m_LeftController;
    public static HVRCORE.IController m_RightController;
}

namespace HVRCORE
{
    public interface IController
    {
        bool IsAvailable();
        int GetBatteryLevel();
    }

    /// <summary>A controller whose state the host sets.</summary>
    public class Controller : IController
    {
        public bool available = true;
        public int batteryLevel = 100;

        public bool IsAvailable()
        {
            return available;
        }

        public int GetBatteryLevel()
        {
            return batteryLevel;
        }
    }

    public class HVRLayoutCore
    {
        /// <summary>The head camera's Transform.</summary>
        public static Transform m_CamCtrObj;
    }
}
