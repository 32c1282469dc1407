/*
 * While enabled, forwards every Unity log message and every unhandled-exception notice to the
 * native log; OnDisable removes both handlers so that re-enabling does not register them twice.
 */
using System;
using UnityEngine;
using LightCore;

public class CrashHandler : MonoBehaviour
{
    private const string Tag = "CrashHandler";

    void OnEnable()
    {
        Log.Info(Tag, "OnEnable");
        // The threaded log event can fire on any thread, so Log.Info may run off the main thread.
        Application.logMessageReceivedThreaded += OnLogMessageReceived;
        AppDomain.CurrentDomain.UnhandledException += OnExceptionHandler;
    }

    void OnDisable()
    {
        Application.logMessageReceivedThreaded -= OnLogMessageReceived;
        AppDomain.CurrentDomain.UnhandledException -= OnExceptionHandler;
    }
    /// <summary>
    /// 获取unity 日志回调信息
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        // Only the type and message are written; stackTrace is not forwarded.
        Log.Info(Tag, "LogType: " + type+ " condition: "+condition);
    }
    /// <summary>
    /// 获取unity crash 异常退出时信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnExceptionHandler(object sender, UnhandledExceptionEventArgs e)
    {
        Log.Info(Tag, "UnhandledException: " + e.ExceptionObject);
    }
}
