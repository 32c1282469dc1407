/*
 * Sets up the UI framework on the canvas and drives the current page each frame.
 */
using LightCore;
using UnityEngine;

public class App
{
    public static void Init(RectTransform canvas, RunType runType)
    {
        UIPool.Init(canvas, runType);
        UIPage.Init(canvas);
        UIPopWindow.Init(canvas);
    }

    public static void Update()
    {
        if (UIPage.CurrentPage != null)
        {
            UIPage.CurrentPage.Update();
        }
    }

    public static void Dispose()
    {
        if (UIPage.CurrentPage != null)
        {
            UIPage.CurrentPage.Dispose();
        }
    }
}
