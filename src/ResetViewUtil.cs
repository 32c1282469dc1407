/*
 * Keeps a UI panel aligned with a "mirror" transform that is parented to the camera controller
 * object and placed 5 units ahead of it. InitHomeBtn wires the controller's Home button. Holding
 * it past the 1.04-second timer arms a flag, and while that flag is set every Pressed event tries
 * SetView. A release within one second runs the dot action instead. SetView, and the delayed check
 * in InitView, copy the mirror's position and rotation onto the panel only when the camera's pitch
 * passes IsValidAngle.
 */
using System;
using UnityEngine;
using HVRCORE;
using LightCore;

public class ResetViewUtil
{
    /// <summary>
    /// Created on first access to Inst; every caller shares this one instance.
    /// </summary>
    private static ResetViewUtil inst;

    private const string Tag = "ResetViewUtil";
    private const int HomeTimerId = 1;
    private bool isCanChangePos;    //HVR的Home键是否按下一秒并开始判断手柄的角度

    private Transform uiPanel;
    private Transform mirrorTfm;

    /// <summary>
    /// Runs on a short Home press with dotData as its argument. InitHomeBtn installs an action that
    /// only logs.
    /// </summary>
    private Action<object> dotAction;
    private object dotData;

    public static ResetViewUtil Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new ResetViewUtil();
            }
            return inst;
        }
    }

    /// <summary>
    /// Replaces both the short-press action and its argument.
    /// </summary>
    public void SetDotAcition(Action<object> doDot, object data)
    {
        dotAction = doDot;
        dotData = data;
    }

    /// <summary>
    /// HVR的UIPanel以控制器的CameraEyeUI的视野方向为基准 保持UIPanel的位置、归一向量发生变化
    /// 设置一个“镜子”用来实时记录CameraEyeUI的位置、归一向量信息，据此调整UIPanel的位置、归一向量
    /// NOTE：这个组件可永久运行，直到当前APK安装包被卸载
    /// </summary>
    public void InitHomeBtn()
    {
        // Both objects must exist in the scene. The mirror then follows the camera controller
        // object as its child.
        uiPanel = GameObject.Find("UIPanel").transform;
        mirrorTfm = GameObject.Find("mirror").transform;
        mirrorTfm.SetParent(HVRCORE.HVRLayoutCore.m_CamCtrObj);

        SetDotAcition((o) =>
        {
            UnityEngine.Debug.Log("打点");
        }, null);

        InitView();
        // Shared by the Down and Up handlers to measure how long the button was held.
        float time = 0f;

        HVRController.BtnHomeDown += () =>
        {
            time = Time.time;
            // The timer id lets the Up handler cancel the timer. Releasing at 0.8 s runs the dot
            // action and deletes the timer. Releasing at 1.02 s does neither. Holding past 1.04 s
            // arms SetView.
            TimerMgr.AddMission(new TimerMission(1.04f, (o) =>
            {
                isCanChangePos = true;
            }, null, HomeTimerId));
        };
        HVRController.BtnHomePressed += () =>
        {
            if (true == isCanChangePos)
            {
                SetView();
            }
        };
        HVRController.BtnHomeUp += () =>
        {
            if (Time.time - time < 1f && null != dotAction)
            {
                dotAction(dotData);
            }
            isCanChangePos = false;
            TimerMgr.DelteMission(HomeTimerId);
        };
    }

    //防止由于Unity加载优先级造成“镜子”无法正确初始化
    private void InitView()
    {
        // Puts the mirror 5 units ahead of its parent with no rotation, then checks alignment once
        // after 0.4375 s.
        mirrorTfm.localEulerAngles = Vector3.zero;
        mirrorTfm.localPosition = new Vector3(0f, 0f, 5f);
        mirrorTfm.localScale = Vector3.one;

        TimerMgr.AddMission(new TimerMission(0.4375f, (o) =>
        {
            Vector3 eulerAngle = HVRCORE.HVRLayoutCore.m_CamCtrObj.eulerAngles;
            // The && short-circuits, so the panel moves only when the angle is valid.
            if (true == IsValidAngle(eulerAngle.x) && true == IsAreaFit())
            {
                Log.Info(Tag, "View angle initialize successful");
            }

        }));
    }

    /// <summary>
    /// 长按Home键 最低1秒 已经处理好了
    /// </summary>
    public void SetView()
    {
        // A successful check clears the flag, so one hold resets the view at most once.
        Vector3 eulerAngle = HVRCORE.HVRLayoutCore.m_CamCtrObj.eulerAngles;
        if (true == IsValidAngle(eulerAngle.x) && true == IsAreaFit())
        {
            isCanChangePos = false;
            Log.Info(Tag, "View angle reset successful");
        }
    }

    /// <summary>
    /// Examples: -30 becomes 330, which is valid; 45 is not; exactly 180 is valid.
    /// </summary>
    private bool IsValidAngle(float x)
    {
        x = AreaAngleChange(x);
        if (x < 180f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Wraps by whole turns: -30 becomes 330 and 370 becomes 10. A value of exactly 360 stays 360.
    /// </summary>
    private float AreaAngleChange(float x)
    {
        for (; x < 0f; x += 360f)
        {

        }
        for (; x > 360f; x -= 360f)
        {

        }
        return x;
    }

    /// <summary>
    /// Always returns true. It copies the mirror's pose onto the panel when either the position or
    /// the angle check fails.
    /// </summary>
    private bool IsAreaFit()
    {
        if (false == IsPositionFit || false == IsAngleFit)
        {
            uiPanel.position = mirrorTfm.position;
            uiPanel.eulerAngles = mirrorTfm.eulerAngles;
        }
        return true;
    }

    /// <summary>
    /// Each axis may differ by at most 0.01 units.
    /// </summary>
    private bool IsPositionFit
    {
        get
        {
            Vector3 diff = uiPanel.position - mirrorTfm.position;
            return Mathf.Abs(diff.x) <= 0.01f && Mathf.Abs(diff.y) <= 0.01f && Mathf.Abs(diff.z) <= 0.01f;
        }
    }

    private bool IsAngleFit
    {
        get
        {
            // Raw Euler values are subtracted, so 0 and 359.995 differ by about 360 and count as a
            // misfit, which triggers a copy.
            Vector3 diff = uiPanel.eulerAngles - mirrorTfm.eulerAngles;
            return Mathf.Abs(diff.x) <= 0.01f && Mathf.Abs(diff.y) <= 0.01f && Mathf.Abs(diff.z) <= 0.01f;
        }
    }
}
