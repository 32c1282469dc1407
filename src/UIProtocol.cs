/*
 * Shows the terms pop-up, mirroring the privacy page. It loads its model and picks a localized
 * terms asset by language on Android, or a fixed asset in the Windows editor. It shows the whole
 * text as a single scroll row. Touch swipes are attached on Initial and Show. The back button
 * hides the pop-up, detaches the swipes, reactivates the page behind, and lets a current UIPaying
 * reattach its own swipes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LightCore;
using VRPayScripts.Common;

/// <summary>
/// 协议页面的元素
/// </summary>
public class ProtocolView
{
    public Text title;                           //标题
    public ButtonEx backButton;              //返回按钮
    public RectTransform content;         //滚动条区背景
    public RectTransform item;            //协议内容框
    public Text itemText;                    //协议内容
    public ScrollView scroll;                //滚动条
    public RectTransform scrollTfm;       //滚动条区域
}
public class UIProtocol : UIPopWindow
{
    private const string Tag = "UIProtocol";
    private ProtocolView view;
    private string protocolString;
    /// <summary>
    /// Captured once in InitElement. itemStep uses its height.
    /// </summary>
    private Vector2 scrollSizeDelta = Vector2.zero;

    private Color texTipColor = new Color(0, 0.42f, 0.87f, 1f);

    public UIProtocol()
    {
    }

    public override void Initial(UIPage uipage, object dat = null)
    {
        view = new ProtocolView();

        this.Model = UIPool.LoadSync(GlobalConfigs.UIProtocol);
        if (this.Model == null)
        {
            Log.Info(Tag, "model is null");
            return;
        }

        base.Initial(uipage, dat);

        // Transform.Find returns null without logging if Bg is missing.
        Transform modTfm = this.Model.transform.Find("Bg");

        InitElement(modTfm);
        InitEvent();
        // Only the Windows editor gets the fixed asset here. Other non-Android platforms get no
        // content.
        if (Application.platform == RuntimePlatform.Android)
        {
            SetLanguage();
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            string configPath = "terms_zh_Hans_CN";
            var localtext = AssetBundleMgr.FindObject<TextAsset>("jsons.unity3d", configPath);
            SetContent(localtext.text);
        }
        HVRController.SwipeUpEvent += TouchSwipeUp;
        HVRController.SwipeDownEvent += TouchSwipeDown;
    }

    public override void Show(object obj = null)
    {
        base.Show(obj);
        // Show reattaches the swipes that the back button removed.
        HVRController.SwipeUpEvent += TouchSwipeUp;
        HVRController.SwipeDownEvent += TouchSwipeDown;
    }

    private void InitElement(Transform tfm)
    {
        view.title = ElementGet.GetItemByPath<Text>(tfm, "TextProtocolTitle", Tag);
        view.itemText = ElementGet.GetItemByPath<Text>(tfm, "Item/Text", Tag);
        view.item = ElementGet.GetItemByPath<RectTransform>(tfm, "Item", Tag);

        view.backButton = ElementGet.GetItemByPath<ButtonEx>(tfm, "ButtonBack", Tag);

        view.scroll = ElementGet.GetItemByPath<ScrollView>(tfm, "ScrollView", Tag);
        view.content = view.scroll.content;
        view.scrollTfm = view.scroll.GetComponent<RectTransform>();
        scrollSizeDelta = view.scrollTfm.sizeDelta;
    }

    private void InitEvent()
    {
        view.backButton.PointerClick = (ButtonEx o, object e) =>
        {
            o.OnPointerExit(null);
            BackButtonEvent();
        };
        view.backButton.isChangeScale = true;
        view.backButton.isUsingAnimation = false;
        var image = view.backButton.transform.Find("Image").GetComponent<Image>();
        view.backButton.PointerEnter = (ButtonEx o, object e) =>
        {
            image.color = texTipColor;
        };
        view.backButton.PointerExit = (ButtonEx o, object e) =>
        {
            image.color = new Color(1, 1, 1, 1);
        };
    }

    public override void SetLanguage()
    {
        // Cached title. It is fetched from the bridge only while still empty.
        if (string.IsNullOrEmpty(protocolString))
        {
            protocolString = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_notice_user_agree");
        }
        if (view.title != null)
        {
            view.title.text = protocolString;
        }

        string configPath = string.Empty;

        // Without a language, the title is set but no content is loaded.
        if (string.IsNullOrEmpty(DataCenter.language))
        {
            Log.Info(Tag, "current language is null");
            return;
        }

        configPath = GetPath(DataCenter.language);

        var localtext = AssetBundleMgr.FindObject<TextAsset>("jsons.unity3d", configPath);
        if (localtext != null)
        {
            SetContent(localtext.text);
        }
    }

    /// <summary>
    /// Maps a language code to a terms asset name. en_gb, en_cn and en_us all use the en_US asset,
    /// and zh_cn and unknown codes use zh_Hans_CN.
    /// </summary>
    private string GetPath(string lan)
    {
        string configPath = string.Empty;
        //简体中文
        switch (lan)
        {
            case "zh_cn-CN":
                {
                    configPath = "terms_zh_Hans_CN";
                    break;
                }
            //繁体中文(香港)
            case "zh_hk-HK":
                {
                    configPath = "terms_zh_hk";
                    break;
                }
            case "zh_tw-TW":
                {
                    configPath = "terms_zh_tw";
                    break;
                }
            case "en_gb-GB":
                {
                    configPath = "terms_en_US";
                    break;
                }
            case "en_cn-CN":
            case "en_us-US":
                {
                    configPath = "terms_en_US";
                    break;
                }
            default:
                {
                    configPath = "terms_zh_Hans_CN";
                    break;
                }
        }
        return configPath;
    }

    public void SetContent(string message)
    {
        // The message is written to the template Text here, and ItemSize clears it again after
        // measuring.
        view.itemText.text = message;
        List<string> strings = new List<string>();
        strings.Add(message);
        view.scroll.BindingData = strings;
        // The single row is measured by writing it into the template, reading preferredHeight, and
        // clearing the template.
        view.scroll.ItemSize = (int o) =>
        {
            view.itemText.text = strings[o];
            float y = view.itemText.preferredHeight;
            float x = view.scrollTfm.sizeDelta.x;
            view.itemText.text = string.Empty;
            return new Vector2(x, y);
        };

        // Each fill also sets the content height to the text's preferred height, so itemStep's
        // content rect follows the shown text.
        view.scroll.UpdateItem = (o, d, t) =>
            {
                //获取text组件
                Text text = t.Find("Text").GetComponent<Text>();
                text.text = d as string;
                Vector2 tempSizeDelta = view.content.sizeDelta;
                tempSizeDelta.y = text.preferredHeight;
                view.content.sizeDelta = tempSizeDelta;
            };
        view.scroll.UpdateData(false);
    }

    /// <summary>
    /// Step per swipe is 40% of the viewport height over the content rect's y. For example, 0.4 ×
    /// 500 / 1000 = 0.2.
    /// </summary>
    private float itemStep => scrollSizeDelta.y * 0.4f / view.content.rect.y;

    private void TouchSwipeUp()
    {
        // An up-swipe subtracts the step, then refreshes the visible row.
        view.scroll.verticalNormalizedPosition -= itemStep;

        if (Math.Abs(view.scroll.verticalNormalizedPosition - 1) < 0.001f)
        {
            view.scroll.verticalNormalizedPosition = 1;
        }

        view.scroll.UpdateData(true);
    }

    private void TouchSwipeDown()
    {
        view.scroll.verticalNormalizedPosition += itemStep;

        if (Math.Abs(view.scroll.verticalNormalizedPosition) < 0.001f)
        {
            view.scroll.verticalNormalizedPosition = 0;
        }

        view.scroll.UpdateData(true);
    }

    /// <summary>
    /// Hides the pop-up, detaches its swipes, shows the owning page, and restores UIPaying's
    /// swipes, in that order, so only one page responds to swipes.
    /// </summary>
    private void BackButtonEvent()
    {
        Log.Info(Tag, "BackButtonEvent");
        Hide();

        HVRController.SwipeUpEvent -= TouchSwipeUp;
        HVRController.SwipeDownEvent -= TouchSwipeDown;

        mainPage.Model.SetActive(true);

        if (UIPage.CurrentPage is UIPaying)
        {
            (UIPage.CurrentPage as UIPaying).ReuseTouchEvent();
        }
    }
}
