/*
 * Writes log lines through a static Java logging class that is looked up once and cached in
 * androidLogClazz; off Android the lookup returns null, so every call does nothing.
 */
using UnityEngine;

/// <summary>
/// 日志相关对外调用的唯一方法
/// </summary>
public class Log
{
    static AndroidJavaClass androidLogClazz = null;
    private const string javaClassName = "com.galvorio.wallet.utils.log.LogC";

    public static AndroidJavaClass AndroidLogInstance()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (null == androidLogClazz)
                {
                    androidLogClazz = new AndroidJavaClass(javaClassName);
                }
                return androidLogClazz;
            }
        }
        catch (System.Exception)
        {
        }
        // Null is also returned when the Java class cannot be loaded, and Info then retries the
        // lookup on its next call.
        return null;
    }
    /// <summary>
    ///  输入Info，显示日志的唯一方法
    /// </summary>
    /// <param name="message">日志内容</param>
    public static void Info(string message)
    {
        // With an empty tag, the line starts with the three-space separator.
        Info(string.Empty, message, false);
    }

    /// <summary>
    /// Info，上一个函数的重载方法，需要用这个参数时使用
    /// </summary>
    /// <param name="tag">日志Tag</param>
    /// <param name="message">日志内容</param>
    public static void Info(string tag, string message)
    {
            Info(tag, message, false);
    }

    /// <summary>
    /// Info，上一个函数的重载方法
    /// </summary>
    /// <param name="tag">日志Tag</param>
    /// <param name="message">日志内容</param>
    /// <param name="showInUnity">未使用</param>
    public static void Info(string tag, string message, bool showInUnity)
    {
        try
        {
            if (null == androidLogClazz)
            {
                AndroidLogInstance();
            }

            if (null != androidLogClazz)
            {
                // Tag and message are joined with three spaces; showInUnity has no effect, and any
                // Java exception is caught so that logging never throws.
                androidLogClazz.CallStatic("info", (tag +"   "+ message));
            }
        }
        catch (System.Exception)
        {
        }
    }
}
