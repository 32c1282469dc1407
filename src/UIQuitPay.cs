/*
 * Shows a confirm-exit popup during payment. It loads the popup model from the pool, binds its
 * text and two buttons, and fills the labels with localized strings fetched through StoneBridge.
 * The yes button reports a back-click event when the current page is a UIPaying, then quits with
 * the cancel-pay code. The no button only hides the popup. Initial creates the view and must run
 * before the other steps, which all read it.
 */
using System;
using LightCore;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plain holder for the popup's widgets. InitElement never binds title, so that field stays null.
/// </summary>
public class QuitPayView
{
    public Text title;
    public Text textContent;
    public ButtonEx yes;
    public Text yesText;
    public ButtonEx no;
    public Text noText;
}

public class UIQuitPay : UIPopWindow
{
    private const string TAG = "UIQuitPay";
    private QuitPayView view;

    public UIQuitPay() { }

    public override void Initial(UIPage uipage, object dat = null)
    {
        view = new QuitPayView();
        Model = UIPool.LoadSync(GlobalConfigs.UIQuitPay);
        // If the pool returns no model, base.Initial and all setup steps are skipped, and every
        // field of view is left null.
        if (Model == null)
        {
            return;
        }

        base.Initial(uipage, dat);

        InitElement(Model.transform);
        InitEvent();
        InitData();
    }

    private void InitElement(Transform modTfm)
    {
        //消息内容：交易尚未完成，是否取消支付
        view.textContent = ElementGet.GetItemByPath<Text>(modTfm, "TextContent", TAG);
        view.yes = ElementGet.GetItemByPath<ButtonEx>(modTfm, "yes", TAG);
        // This label is found relative to the yes button from the line above, so these two lookups
        // must stay in this order.
        view.yesText = ElementGet.GetItemByPath<Text>(view.yes.transform, "Text", TAG);
        view.no = ElementGet.GetItemByPath<ButtonEx>(modTfm, "no", TAG);
        view.noText = ElementGet.GetItemByPath<Text>(view.no.transform, "Text", TAG);
    }

    private void InitEvent()
    {
        if (view.yes != null)
        {
            //退出支付
            view.yes.PointerClick = (ButtonEx o, object e) =>
            {
                Log.Info(TAG, "Exit VR Pay");
                if (UIPage.CurrentPage is UIPaying)
                {
                    (UIPage.CurrentPage as UIPaying).ReportEvent("iap_payment_cashier_click_back");
                }
                StoneBridge.Instance.Quit(Constant.CodeCancelPay);
            };
        }

        if (view.no != null)
        {
            //取消
            view.no.PointerClick = (ButtonEx o, object e) =>
            {
                // Runs the button's pointer-exit handling with null event data before the popup is
                // hidden.
                o.OnPointerExit(null);
                Hide();
            };
        }
    }

    private void InitData()
    {
        // Each label comes from a synchronous resource-loader command keyed by a string id. The
        // text is fetched even when its label element was not found, and in that case it is simply
        // not assigned.
        string yesContent = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_exitpay_yes");
        if (view.yesText != null)
        {
            view.yesText.text = yesContent;
        }

        string noContent = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_exitpay_no");
        if (view.noText != null)
        {
            view.noText.text = noContent;
        }

        string textContent = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_check_to_cancel_pay");
        if (view.textContent != null)
        {
            view.textContent.text = textContent;
        }
    }
}
