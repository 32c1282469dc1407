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
/// <summary>
/// 协议页面
/// </summary>
public class UIProtocol : UIPopWindow
{
    private const string Tag = "UIProtocol";

    private ProtocolView view;


    /// <summary>
    /// 协议页面的初始化
    /// </summary>
    public override void Initial(UIPage uipage, object dat = null)
    {
        view = new ProtocolView();

        Model = (RectTransform)UIPool.LoadSync(GlobalConfigs.UIProtocol);
        if (Model == null)
        {
            Log.Info(Tag, "model is null");
            return;
        }
        base.Initial(uipage, dat);

        var bgTfm = ElementGet.GetItemByPath<Transform>(Model.transform, "Bg", Tag);


        InitElement(bgTfm);

        InitEvent();

        if (Application.platform == RuntimePlatform.AndroidPlayer)
        {
            SetLanguage();
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {     
            string path = AssetBundleMgr.FindObject<TextAsset>("jsons.unity3d", "disclaimer_zh_Hans_CN").text;
            SetContent(path);
        } 
    }


    /// <summary>
    /// 获取待赋值控件
    /// </summary>
    /// <param name="tfm"></param>
    private void InitElement(Transform tfm)
    {
        view.title = ElementGet.GetItemByPath<Text>(tfm, "TextProtocolTitle", Tag);
        view.itemText = ElementGet.GetItemByPath<Text>(tfm, "Item/Text", Tag);
        view.item = ElementGet.GetItemByPath<RectTransform>(tfm, "Item", Tag);
        view.backButton = ElementGet.GetItemByPath<ButtonEx>(tfm, "ButtonBack", Tag);
        view.scroll = ElementGet.GetItemByPath<ScrollView>(tfm, "ScrollView", Tag);
        view.content = view.scroll.content;
        view.scrollTfm = view.scroll.GetComponent<RectTransform>();

        view.itemText.lineSpacing = 1.5f;
    }


    /// <summary>
    /// 设置页面控件的事件
    /// </summary>
    private void InitEvent()
    {
        view.backButton.PointerClick = delegate (ButtonEx o, object e)
        {

            Log.Info(Tag, "BackButtonEvent");
            o.OnPointerExit(null);
            this.Hide();
        };
    }


    /// <summary>
    /// 设置协议内容
    /// </summary>
    /// <param name="message"></param>
    public void SetContent(string message)
    {
        var strList = new List<string>();
        strList.Add(message);

        view.scroll.BindingData = strList;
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
    }

    public override void SetLanguage()
    {
        string statement = StoneBridge.Instance.StartCommandSync(StoneCMD.RESOURCE_LOADER, "hwpay_overseas_agreement_name");

        if (view.title != null)
        {
            view.title.text = statement;
        }

        if (Application.platform == RuntimePlatform.AndroidPlayer)
        {
            string path = string.Empty;
            string lan = DataCenter.language;
            if (string.IsNullOrEmpty(lan))
            {
                Log.Info(Tag, "current language is null");
                UITipsDialog uiTipsDialog = UIPage.CreatePage<UITipsDialog>();
                uiTipsDialog.SetContent(
                    "tipText",
                    "tipConfirm",
                    null,
                    StoneBridge.Instance.StartCommandSync(StoneCMD.RESOURCE_LOADER, "hwpay_set_language"));

                uiTipsDialog.ConfirmClick = delegate ()
                {
                    Application.Quit();
                };
                return;
            }
            path = GetPath(lan);
            TextAsset text = AssetBundleMgr.FindObject<TextAsset>("jsons.unity3d", path);
            if (text != null)
            {
                SetContent(text.text);
            }
        }
    }


    private String GetPath(string lan)
    {
        string path = String.Empty;
        switch (lan)
        {
            case VRPayConstants.ZH_CN:
                path = "disclaimer_zh_Hans_CN";
                break;
            case VRPayConstants.ZH_HK:
                path = "disclaimer-zh-hk";
                break;
            case VRPayConstants.ZH_TW:
                path = "disclaimer-zh-tw";
                break;
            case VRPayConstants.EN_CN:
            case VRPayConstants.EN_US:
                path = "disclaimer_en_US";
                break;
            case VRPayConstants.EN_GB:
                path = "disclaimer_en_gb";
                break;
            default:
                path = "disclaimer_zh_Hans_CN";
                break;
        }
        return path;
    }
}
