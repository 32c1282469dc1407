/*
 * Drives the app from one scene MonoBehaviour. Awake hands the UIPanel/Canvas transform and the
 * inspector-set runType to App.Init. Start loads the asset bundles, and in the callback passed to
 * the loader it starts the root check on Android and calls EntityResUtil.Init. Update ticks
 * TimerMgr and App every frame, and OnDestroy clears the timers, disposes App and stops the log echo.
 */
using System;
using LightCore;
using UnityEngine;
using VRPayScripts.Common;

public class GameMgr : MonoBehaviour
{
    private readonly string TAG = "GameMgr";

    public RunType runType;

    void Awake()
    {
	    RectTransform rectTransform = transform.Find("UIPanel/Canvas") as RectTransform;
        App.Init(rectTransform, runType);
    }

    void Start()
    {
        ResetViewUtil.Inst.InitHomeBtn();
        AssetBundleMgr.LoadAssetBundles(GlobalConfigs.AssetBundles,o => {
            Log.Info(TAG,"Load assetBunlde finished");
            if (Application.platform == RuntimePlatform.Android)
            {
                RootChecker.GetInstance().StartRootCheck();
                // Subscribed only on Android and only after the bundles load; from then on, error
                // and exception logs are echoed through Log.Info.
                Application.logMessageReceived += HandlerException;
            }
            EntityResUtil.Init();
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Only in the Windows editor does Space open the UITest page.
        if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetKeyDown(KeyCode.Space))
        {
            UIPage.LoadPage<UITest>();
        }
        TimerMgr.Update();
        App.Update();
    }

    void HandlerException(string logString, string stackTrace, LogType type)
    {
        try
        {
	        if (type == LogType.Error || type == LogType.Exception)
	        {
		        Log.Info("HandlerException ",logString);
	        }
        }
        catch (Exception e)
        {
            //ignore
        }
    }

    private void OnDestroy()
    {
        TimerMgr.ClearAll();
        App.Dispose();
        Application.logMessageReceived -= HandlerException;
    }
}
