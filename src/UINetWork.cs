/*
 * No-network page that loads its prefab, wires up a back button, and on Android fills in the tip
 * from a resource string. It reports the network error to BI on each successful initialization.
 * Pressing back quits the payment with Constant.CodeNetError. While the pointer is over the back
 * button, its image takes the blue tip color, and it turns white again when the pointer leaves.
 */
using UnityEngine;
using System;
using LightCore;
using VRPayScripts.Common;
using Object = System.Object;
using UnityEngine.UI;
using VRPayScripts.Pay;

public class NetworkView
{
    public Text _textNoNetworkTips;
    public ButtonEx BackBtn;
}

public class UINetWork : UIPage
{
    private const string Tag = "UINetWork";
    private NetworkView view;
    /// <summary>
    /// RGB 0, 0.42, 0.87 at full alpha, used as the hover tint of the back button's image.
    /// </summary>
    private Color texTipColor = new Color(0f, 0.42f, 0.87f, 1f);
    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        Log.Info(Tag, "Initial");
        view = new NetworkView();
        this.Model = UIPool.LoadSync(GlobalConfigs.UINoNetwork);

        if (this.Model == null)
        {
            Log.Info(Tag, "model is null");
            return;
        }

        // isRecovery is always passed as false here, whatever value the caller gave.
        base.Initial(parent, dat, false);
        InitElement(this.Model.transform);
        if (Application.platform == RuntimePlatform.Android)
        {
            SetLanguage();
        }
        // Reached only when a model was loaded, since the null case returns earlier without
        // reporting.
        ReportBiData.GetInstance().ExcuteReportErrors("iap_payment_cashier_pwdpay", "network is unavailable");
    }

    private void InitElement(Transform tfm)
    {
        view.BackBtn = tfm.GetItemByPath<ButtonEx>("BackBtn", Tag);
        view._textNoNetworkTips = tfm.GetItemByPath<Text>("Text", Tag);
        if (view.BackBtn != null)
        {
            view.BackBtn.PointerClick = (btn, arg) =>
            {
                BackBtn();
            };
            view.BackBtn.isUsingAnimation = false;
            view.BackBtn.isChangeScale = true;
            // The hover handlers are set only if the button has an Image child; without one, the
            // button gets no hover tint.
            Image image = view.BackBtn.transform.GetItemByPath<Image>("Image", Tag);
            if (image != null)
            {
                view.BackBtn.PointerEnter = (btn, arg) =>
                {
                    image.color = texTipColor;
                };
                view.BackBtn.PointerExit = (btn, arg) =>
                {
                    image.color = new Color(1, 1, 1, 1);
                };
            }
        }
    }

    private void BackBtn()
    {
        Log.Info(Tag, "exit pay", false);
        StoneBridge.Instance.Quit(Constant.CodeNetError);
    }

    public override void SetLanguage()
    {
        String noNetworkTips = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_no_network");
        if (!string.IsNullOrEmpty(noNetworkTips))
            view._textNoNetworkTips.text = noNetworkTips;
    }
}
