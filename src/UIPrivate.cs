/*
 * Shows the privacy statement pop-up. It loads its model and picks a localized text asset by
 * language on Android, or a fixed asset on Windows players. It splits the text into two scroll
 * rows and scrolls them with touch swipes. Rows are measured with the hidden item Text, and their
 * width comes from the scroll view's rect. The back button hides the pop-up, detaches its swipes,
 * reactivates the page behind, and asks a current UIPaying to reattach its own swipes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LightCore;
/// <summary>
/// 隐私协议页面的元素
/// </summary>
public class PrivateView
{
    public Text title;                           //标题
    public ButtonEx backButton;              //返回按钮
    public RectTransform content;         //滚动条区背景
    public RectTransform item;            //滚动条区
    public Text itemText;                    //内容
    public ScrollView scroll;                //滚动条
    public RectTransform scrollTfm;       //滚动条区域
    /// <summary>
    /// SetContent hooks this scrollbar so that each value change refreshes the visible rows.
    /// </summary>
    public Scrollbar Scrollbar;
}

/// <summary>
/// 隐私页面
/// </summary>
public class UIPrivate : UIPopWindow
{
    private const string Tag = "UIPrivate";

    private PrivateView view;

    /// <summary>
    /// Captured once in InitElement. itemStep uses its height.
    /// </summary>
    private Vector2 scrollSizeDelta = Vector2.zero;
 
    /// <summary>
    /// Cached title. It is fetched from the bridge only while still empty.
    /// </summary>
    private string statement;
    private Color texTipColor = new Color(0f, 0.42f, 0.87f, 1f);

    /// <summary>
    /// 隐私协议页面的初始化
    /// </summary>
    public override void Initial(UIPage uipage, object dat = null)
    {
        view = new PrivateView();

        Model = UIPool.LoadSync(GlobalConfigs.UIPrivate);
        if (Model == null)
        {
            Log.Info(Tag, "model is null");
            return;
        }
        base.Initial(uipage, dat);

        var bgTfm = ElementGet.GetItemByPath<Transform>(Model.transform, "Bg", Tag);

        InitElement(bgTfm);

        InitEvent();

        if (Application.platform == RuntimePlatform.Android)
        {
            SetLanguage();
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            SetContent(AssetBundleMgr.FindObject<TextAsset>("jsons.unity3d", "privacy_zh_Hans_CN").text);
        }

        HVRController.SwipeUpEvent += this.TouchSwipeUp;
        HVRController.SwipeDownEvent += this.TouchSwipeDown;
    }

    public override void Show(object obj = null)
    {
        base.Show(obj);
        HVRController.SwipeUpEvent += this.TouchSwipeUp;
        HVRController.SwipeDownEvent += this.TouchSwipeDown;
    }

    /// <summary>
    /// 获取待赋值控件
    /// </summary>
    /// <param name="tfm"></param>
    private void InitElement(Transform tfm)
    {
        view.title = ElementGet.GetItemByPath<Text>(tfm, "TextPrivacyTitle", Tag);
        view.itemText = ElementGet.GetItemByPath<Text>(tfm, "Item/Text", Tag);
        view.item = ElementGet.GetItemByPath<RectTransform>(tfm, "Item", Tag);
        view.backButton = ElementGet.GetItemByPath<ButtonEx>(tfm, "ButtonBack", Tag);
        view.scroll = ElementGet.GetItemByPath<ScrollView>(tfm, "ScrollView", Tag);
        view.Scrollbar = ElementGet.GetItemByPath<Scrollbar>(tfm, "ScrollView/Scrollbar Vertical", Tag);

        view.content = view.scroll.content;
        view.scrollTfm = view.scroll.GetComponent<RectTransform>();
        // Captured once, so itemStep keeps using the scroll view's initial height.
        scrollSizeDelta = view.scrollTfm.sizeDelta;
    }

    /// <summary>
    /// 设置页面控件的事件
    /// </summary>
    private void InitEvent()
    {
        // The order is: hide this pop-up, detach its swipes, show the owning page, then restore
        // UIPaying's swipes. This way only one page responds to swipes at a time.
        view.backButton.PointerClick = delegate (ButtonEx o, object e)
        {
        Log.Info(Tag, "BackButtonEvent");
        o.OnPointerExit(null);
        Hide();
        HVRController.SwipeUpEvent -= this.TouchSwipeUp;
        HVRController.SwipeDownEvent -= this.TouchSwipeDown;
        mainPage.Model.SetActive(true);
        if (UIPage.CurrentPage is UIPaying)
        {
            (UIPage.CurrentPage as UIPaying).ReuseTouchEvent();
        }
        };
        view.backButton.isChangeScale = true;
        view.backButton.isUsingAnimation = false;
        var bgImg = view.backButton.transform.Find("Image").GetComponent<Image>();
        view.backButton.PointerEnter = delegate (ButtonEx o, object e)
        {
            bgImg.color = texTipColor;
        };
        view.backButton.PointerExit = delegate (ButtonEx o, object e)
        {
            bgImg.color = new Color(1f, 1f, 1f, 1f);
        };
    }

    /// <summary>
    /// 设置隐私协议内容
    /// </summary>
    public void SetContent(string message)
    {
        // The text is split into two rows at the midpoint by character count, so 11 characters
        // give rows of 5 and 6. The cut may fall mid-word.
        int len = message.Length;
        string[] str = new string[2];
        str[0] = message.Substring(0, len / 2);
        str[1] = message.Substring(len / 2);

        List<string> strList = new List<string>();
        strList.Add(str[0]);
        strList.Add(str[1]);
        view.scroll.BindingData = strList;
        // Each row is measured by writing it into the template Text, reading preferredHeight, and
        // clearing the template again.
        view.scroll.ItemSize = o =>
        {
            view.itemText.text = strList[o];
            var height = view.itemText.preferredHeight;
            var width = view.scrollTfm.sizeDelta.x;
            view.itemText.text = string.Empty;
            return new Vector2(width, height);
        };
        view.scroll.UpdateItem = (o, d, t) =>
        {
            var text = t.Find("Text").GetComponent<Text>();
            text.text = d as string;
        };
        view.scroll.UpdateData();
        // Removing before adding leaves exactly one listener when SetContent runs more than once.
        view.Scrollbar.onValueChanged.RemoveListener(this.AddMoveEvent);
        view.Scrollbar.onValueChanged.AddListener(this.AddMoveEvent);
    }

    /// <summary>
    /// Step per swipe is 35% of the viewport height over the content rect's y. For example, 0.35 ×
    /// 400 / 800 = 0.175.
    /// </summary>
    private float itemStep
    {
        get
        {
            return scrollSizeDelta.y * 0.35f / view.content.rect.y;
        }
    }

    private void AddMoveEvent(float progress)
    {
        view.scroll.UpdateData(true);
    }

    /// <summary>
    /// 触摸板上划事件
    /// </summary>
    private void TouchSwipeUp()
    {
        // An up-swipe subtracts the step, the reverse sign of UIPaying, and then refreshes the
        // rows.
        view.scroll.verticalNormalizedPosition -= this.itemStep;
        if (Math.Abs(view.scroll.verticalNormalizedPosition - 1) < 0.001f)
        {
            view.scroll.verticalNormalizedPosition = 1;
        }
        view.scroll.UpdateData(true);
    }

    /// <summary>
    /// 触摸板下划事件
    /// </summary>
    private void TouchSwipeDown()
    {
        view.scroll.verticalNormalizedPosition += this.itemStep;
        if (Math.Abs(view.scroll.verticalNormalizedPosition) < 0.001f)
        {
            view.scroll.verticalNormalizedPosition = 0;
        }
        view.scroll.UpdateData(true);
    }

    public override void SetLanguage()
    {
        // The title request passes the title key as an extra argument along with the statement
        // key.
        if (string.IsNullOrEmpty(statement))
        {
            statement = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_license_about_security_payment_and_privacy","hwpay_channel_title_overseas");
        }

        if (view.title != null)
        {
            view.title.text = statement;
        }

        string path = string.Empty;
        // Without a language, the title is set but no content is loaded.
        string lan = DataCenter.language;
        if (string.IsNullOrEmpty(lan))
        {
            Log.Info(Tag, "current language is null");
            return;
        }

        path = GetPath(lan);

        TextAsset text = AssetBundleMgr.FindObject<TextAsset>("jsons.unity3d", path);
        if (text != null)
        {
            SetContent(text.text);
        }
    }

    /// <summary>
    /// Maps a language code to a privacy asset name. zh_cn and unknown codes use the zh_Hans_CN
    /// asset, and en_cn and en_us share the en_US asset.
    /// </summary>
    private String GetPath(string lan)
    {
        string path = String.Empty;
        switch (lan)
        {
            case "zh_cn-CN":
                path = "privacy_zh_Hans_CN";
                break;
            case "zh_hk-HK":
                path = "privacy-zh-hk";
                break;
            case "zh_tw-TW":
                path = "privacy-zh-tw";
                break;
            case "en_cn-CN":
            case "en_us-US":
                path = "privacy_en_US";
                break;
            case "en_gb-GB":
                path = "privacy_en_gb";
                break;
            default:
                path = "privacy_zh_Hans_CN";
                break;
        }
        return path;
    }
}
