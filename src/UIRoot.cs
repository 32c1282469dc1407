/*
 * Builds a page that shows a notice with cancel and continue buttons. Initial loads the model,
 * binds the texts and buttons from its hierarchy, wires the click handlers and, on Android only,
 * fills in localized strings. Continue opens the loading page and starts account login through
 * AccounLogin. Cancel quits through StoneBridge with the cancel-pay code. Dispose drops the view
 * after the base cleanup.
 */
using System;
using LightCore;
using UnityEngine;
using UnityEngine.UI;
using VRPayScripts.Pay;


public class RootView
{
    public Text _textRootTitle;
    public Text _textRootContent;
    public Text _textRootCancel;
    public Text _textRootContinue;
    public ButtonEx rootCancel;
    public ButtonEx rootConfirm;
}

public class UIRoot : UIPage
{
    private RootView view;
    private readonly string Tag = "UIRoot";

    //按钮颜色
    private Color enterImgColor = new Color(1, 1, 1, 0.1f);

    //透明颜色
    private Color original = new Color(1, 1, 1, 0);

    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        view = new RootView();

        this.Model = UIPool.LoadSync(GlobalConfigs.UIRoot);
        Log.Info(Tag, "Load Root");
        // A null model returns before base.Initial, element binding and event wiring, so view
        // keeps all of its fields null.
        if (this.Model == null)
        {
            Log.Info(Tag, "model is null");
            return;
        }
        base.Initial(parent, dat, isRecovery);

        InitElemet(Model.transform);
        InitEvent();

        // SetLanguage runs only on Android. On other platforms, the texts keep whatever the loaded
        // model already holds.
        if (Application.platform == RuntimePlatform.Android)
        {
            SetLanguage();
        }
    }

    private void InitElemet(Transform tfm)
    {
        view._textRootTitle = ElementGet.GetItemByPath<Text>(tfm, "TextTitle", Tag);
        view._textRootContent = ElementGet.GetItemByPath<Text>(tfm, "TextContent", Tag);
        view.rootCancel = ElementGet.GetItemByPath<ButtonEx>(tfm, "ImageSeparate/ButtonCancel", Tag);
        // Button labels come from the ButtonEx Text property, not from a path lookup, so each
        // button must be found before its label is read.
        view._textRootCancel = view.rootCancel.Text;
        view.rootConfirm = ElementGet.GetItemByPath<ButtonEx>(tfm, "ImageSeparate/ButtonContinue", Tag);
        view._textRootContinue = view.rootConfirm.Text;
    }

    private void InitEvent()
    {
        view.rootCancel.PointerClick = (ButtonEx o, object e) =>
        {
            RootCancelBtn();
        };
        view.rootConfirm.PointerClick = (ButtonEx o, object e) =>
        {
            RootContinueBtn();
        };
    }

    private void RootContinueBtn()
    {
        Log.Info(Tag, "RootContinueBtn");
        //展示Loading界面
        UIPage.LoadPage<UILoading>(null);
        AccounLogin.GetInstance().StartLoginAccount();
    }

    private void RootCancelBtn()
    {
        Log.Info(Tag, "RootCancelBtn");
        StoneBridge.Instance.Quit(Constant.CodeCancelPay);
    }

    public override void SetLanguage()
    {
        Log.Info(Tag, "SetLanguage Start");
        string title = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_note");
        string rootContent = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_pay_root_tips", "hwpay_channel_title_overseas");

        //存在中文改为单个空格
        var isContainChinese = LanguageJudge.IsContainChinese(rootContent);
        var content = isContainChinese ? rootContent.Replace(" ", "\u00A0") : rootContent;

        string rootContinue = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_continue");
        string rootCancel = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_exitpay_no");
        // Each label is written only when its element exists and the fetched string is non-empty.
        // A null or empty lookup therefore leaves the model's original text in place.
        if (view._textRootTitle != null && !string.IsNullOrEmpty(title))
        {
            view._textRootTitle.text = title;
        }

        if (view._textRootContent != null && !string.IsNullOrEmpty(content))
        {
            view._textRootContent.text = content;
        }

        if (view._textRootContinue != null && !string.IsNullOrEmpty(rootContinue))
        {
            view._textRootContinue.text = rootContinue;
        }

        if (view._textRootCancel != null && !string.IsNullOrEmpty(rootCancel))
        {
            view._textRootCancel.text = rootCancel;
        }

        Log.Info(Tag, "SetLanguage End");
    }

    public override void Dispose()
    {
        base.Dispose();
        // Clearing view after base.Dispose releases the widget references. SetLanguage and the
        // click handlers read view fields, so they must not run after this point.
        view = null;
    }
}
