/*
 * Drives the checkout page. It loads the page model, fills the labels with localized strings and
 * the order details, builds a selectable list of payment types in a scroll view, and passes the
 * chosen type on to the password page. Initial looks up elements, fills data, wires events and
 * builds the list in that order, because each later step reads view fields or captured colors that
 * an earlier step set. The current choice is kept in selectedEntity, which the list rows, the pay
 * button and Save/Recovery all share. Touch swipes scroll the list. The swipe handlers are
 * detached while a protocol or privacy pop-up is open and are reattached through ReuseTouchEvent.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LightCore;
using VRPayScripts.Common;
using VRPayScripts.Pay;

/// <summary>
/// 支付页面
/// </summary>
public class UIPaying : UIPage
{
    /// <summary>
    /// Per-row state bound to the scroll view. isSelected drives the row's check mark, and a click
    /// on a row clears it on every other row.
    /// </summary>
    private class ItemData
    {
        public bool isSelected;
        public bool isUsing;
        public PayTypeEntity entity;
    }

    private const string TAG = "UIPaying";

    private PayingView view;
    private string titleString;
    private string productNameKeyString;
    private string merchantNameKeyString;
    private string amountNameKeyString;
    private string discountNameKeyString;
    private string amountDueKeyString;
    private string confirmPayString;
    private string  selectTypeString;

    private const float waitTime = 0.1f;

    /// <summary>
    /// Snapshot of the order and the chosen type, built when pay is clicked. Save stores it as
    /// DataContext and Recovery reads it back.
    /// </summary>
    private PayData tempData;
    /// <summary>
    /// Order details from QueryPayInfo. ReportEvent reads its requestId, so it must be set before
    /// any button report.
    /// </summary>
    private PayMsgEntity mPayData;
    /// <summary>
    /// Current payment choice. It is set by the default pick or a restored match in
    /// PayTypeListDeal, by a row click, or by Recovery, and PayButtonClick reads its sequenceNo.
    /// </summary>
    private PayTypeEntity selectedEntity;
    /// <summary>
    /// These two colors and fontSize are captured from the protocol link in InitEvent. They are
    /// used to restore link and row styling on pointer exit.
    /// </summary>
    private Color imgTipStartColor;
    private Color texTipStartColor;
    private int fontSize;

    /// <summary>
    /// Rows are never shorter than itemInitHeight + itemExtraHeight = 64.
    /// </summary>
    private float itemExtraHeight = 16;
    private float itemInitHeight = 48;
    private Color imgTipColor = new Color(0f, 0f, 0f, 0.1f);
    private Color texTipColor = new Color(0f, 0.42f, 0.87f, 1f);
    private List<ItemData> itemDatas;
    /// <summary>
    /// Fraction of the scroll range moved per swipe: 0.8 spread over the rows. For example, 4 rows
    /// give 0.2 per swipe. An empty list yields 0, so swipes leave the position unchanged instead
    /// of dividing by zero.
    /// </summary>
    private float itemStep
    {
        get
        {
            return itemDatas.Count == 0 ? 0 : 0.8f / itemDatas.Count;
        }
    }
    /// <summary>
    /// Source list for the rows. SortPayList reorders it in place so that usable types come first.
    /// </summary>
    private List<PayTypeEntity> payTypeEntityList = new List<PayTypeEntity>();//桌面创新渠道list

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        // view is created before the model check, so it exists even when loading fails and Initial
        // returns early.
        view = new PayingView();

        // If the prefab cannot be loaded, base.Initial and all setup below are skipped.
        Model = UIPool.LoadSync(GlobalConfigs.UIPaying);
        if (Model == null)
        {
            Log.Info(TAG, "model is null");
            return;
        }
        
        base.Initial(parent, dat, isRecovery);

        // All element paths below are relative to this child. InitElement must precede InitData
        // because SetPayInfoData writes into the Text fields it finds.
        var payingTfm = Model.transform.Find("PayingTfm");
        InitElement(payingTfm);
        InitData();
        InitEvent();
        // InitScroll runs after InitEvent because rows reset their hover color to
        // imgTipStartColor, which InitEvent captures. It also reads any selectedEntity restored by
        // Recovery.
        InitScroll(payingTfm);
        // The launch report is skipped when a context saved by Save is present, so a return to
        // this page is not counted as a new launch.
        if (DataContext == null)
        {
            ReportShowCashier();
        }
    }

    /// <summary>
    /// 进入支付页面上报
    /// </summary>
    private void ReportShowCashier()
    {
        ReportBiData.GetInstance().ExcuteReport(
            "iap_payment_cashier",
            "iap_payment_lauch",
            null,
            null);
    }

    /// <summary>
    /// 所有按钮的上报
    /// </summary>
    /// <param name="eventId">上报的事件id</param>
    public void ReportEvent(string eventId)
    {
        // The pay type is sent as null when nothing is selected. mPayData must be non-null here.
        ReportBiData.GetInstance().ExcuteReport(
            "iap_payment_cashier",
           eventId,
            selectedEntity != null ? selectedEntity.payType : null,
            mPayData.requestId);
    }

    private void InitData()
    {
        // Order details come from the native side only on Android. Elsewhere the labels keep their
        // prefab text.
        if (Application.platform == RuntimePlatform.Android)
        {
            SetPayInfoData();
        }
    }

    private void InitElement(Transform payingTfm)
    {
        // Each path must match the prefab hierarchy. The Text under Button/BtnPay is the pay
        // button's own label.
        Transform payMessageTfm = ElementGet.GetItemByPath<Transform>(payingTfm, "PayMessage", TAG);
        view.hwpay_app_name_HiPayment = ElementGet.GetItemByPath<Text>(payMessageTfm, "title", TAG);
        Transform infoTfm = ElementGet.GetItemByPath<Transform>(payMessageTfm, "InfoTfm", TAG);
        view.protocolLinkBtn = ElementGet.GetItemByPath<ButtonEx>(payMessageTfm, "ProtocolLink", TAG);
        view.protocolLinkText = ElementGet.GetItemByPath<Text>(payMessageTfm, "ProtocolLink/Text", TAG);
        view.privacyLinkBtn = ElementGet.GetItemByPath<ButtonEx>(payMessageTfm, "PrivateLink", TAG);
        view.privacyLinkText = ElementGet.GetItemByPath<Text>(payMessageTfm, "PrivateLink/Text", TAG);
        view.backButton = ElementGet.GetItemByPath<ButtonEx>(payMessageTfm, "ButtonBack", TAG);

        Transform productTfm = ElementGet.GetItemByPath<Transform>(infoTfm, "ProductTfm", TAG);
        view.hwpay_pay_product_name = ElementGet.GetItemByPath<Text>(productTfm, "ProductTitle", TAG);
        view.productName = ElementGet.GetItemByPath<Text>(productTfm, "PruduceContent", TAG);

        Transform priceTfm = ElementGet.GetItemByPath<Transform>(infoTfm, "ProductPrice", TAG);
        view.hwpay_meramount = ElementGet.GetItemByPath<Text>(priceTfm, "PriceTitle", TAG);
        view.originalPayAmount = ElementGet.GetItemByPath<Text>(priceTfm, "PriceContent", TAG);

        Transform amountTfm = ElementGet.GetItemByPath<Transform>(infoTfm, "AmountToBePaid", TAG);
        view.hwpay_amount = ElementGet.GetItemByPath<Text>(amountTfm, "ToBePaidTitle", TAG);
        view.actualPayAmount = ElementGet.GetItemByPath<Text>(amountTfm, "ToBePaidContent", TAG);

        Transform payTypeTfm = ElementGet.GetItemByPath<Transform>(payingTfm, "PayType", TAG);
        view.hwvrpay_confirm_pay = ElementGet.GetItemByPath<Text>(payTypeTfm, "Button/BtnPay", TAG);
        view.hwpay_select_title = ElementGet.GetItemByPath<Text>(payTypeTfm, "PayTypeText", TAG);
        view.payButton = ElementGet.GetItemByPath<ButtonEx>(payTypeTfm, "Button", TAG);
    }

    /// <summary>
    /// 为UI赋各语种字段
    /// </summary>
    private void AsignString()
    {
        // Labels are fetched synchronously by resource key through the native bridge, so they are
        // set only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            view.hwpay_app_name_HiPayment.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_channel_title_overseas");
            view.hwpay_pay_product_name.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_product_name");
            view.hwpay_meramount.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_meramount");
            view.hwpay_amount.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_amount");
            view.hwvrpay_confirm_pay.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_confirm_pay");
            view.hwpay_select_title.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_type");
            view.protocolLinkText.text
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_notice_user_agree");
            var appName
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_channel_title_overseas");
            // The privacy label carries a %1$s placeholder, which is filled with the title string
            // fetched just above. A label without the placeholder is used unchanged.
            var linkName
                = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_license_about_security_payment_and_privacy");
            view.privacyLinkText.text = linkName.Replace("%1$s",appName);
        }
    }

    /// <summary>
    /// 传过来的json在这里解析和数据赋值
    /// </summary>
    public void SetPayInfoData()
    {
        Log.Info(TAG, "SetPayInfoData", false);
        // Labels are set before the data check, so they still appear when no order data is
        // available.
        AsignString();
        mPayData = QueryPayInfo.GetInstance().getPayMsgEntity();
        // Without order data, the product and amount fields keep their prefab text and an error is
        // reported.
        if (mPayData == null)
        {
            Log.Info(TAG, "payData is null");
            ReportBiData.GetInstance().ExcuteReportErrors("iap_payment_cashier", "payData is null");
            return;
        }

        view.productName.text = mPayData.productName;
        // Amounts are shown exactly as received with a ¥ prefix. No formatting or rounding is
        // applied.
        view.originalPayAmount.text = "¥" + mPayData.totalAmount;
        view.actualPayAmount.text = "¥" + mPayData.actualPayAmount;
    }

    /// <summary>
    /// 初始化支付方式选择滚动条
    /// </summary>
    private void InitScroll(Transform tf)
    {
        // The list source depends on the platform: a native query on Android, a local JSON file on
        // Windows players, and otherwise the field's initial empty list.
        if (Application.platform == RuntimePlatform.Android)
        {
            // A null result becomes an empty list so that later Count reads work.
            payTypeEntityList = QueryPayInfo.GetInstance().getPayTypeList() ?? new List<PayTypeEntity>();
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Windows player builds read a JSON document with an entities array from a fixed local
            // path. If the file is missing, the list stays empty.
            string path = @"D:\VR\Res\VRPayBank";
            if (File.Exists(path))
            {
                byte[] data = File.ReadAllBytes(path);
                BankCardData result = JsonUtility.FromJson<BankCardData>(Encoding.UTF8.GetString(data));
                if (result != null)
                {
                    payTypeEntityList = new List<PayTypeEntity>();
                    payTypeEntityList.AddRange(result.entities);
                }
            }
            else
            {
                Debug.Log("please check the file path:  D:\\VR\\Res\\VRPayBank");
            }
        }

        var type = ElementGet.GetItemByPath<Transform>(tf.transform, "PayType", TAG);
        view.scrollView = ElementGet.GetItemByPath<ScrollView>(type, "ScrollView", TAG);
        view.itemTemplate = ElementGet.GetItemByPath<RectTransform>(type, "PayTypeItem", TAG);
        view.itemTemplateText = ElementGet.GetItemByPath<Text>(view.itemTemplate, "payDisplay", TAG);

        // Rows are rebuilt from scratch, with capacity matching the source count.
        itemDatas = new List<ItemData>(payTypeEntityList.Count);
        PayTypeListDeal();

        // ItemSize and UpdateItem both index itemDatas, so BindingData must be this same list.
        view.scrollView.BindingData = itemDatas;
        view.scrollView.ItemSize = this.ItemSize;
        view.scrollView.UpdateItem = this.UpdateItem;
        view.scrollView.UpdateData();
    }

    /// <summary>
    /// 对渠道列表进行处理
    /// </summary>
    private void PayTypeListDeal()
    {
        // An empty source produces no rows and leaves selectedEntity unchanged.
        if (payTypeEntityList.Count > 0)
        {
            // Sorting runs first so that the rows and the default pick follow the usable-first
            // order.
            SortPayList();
            // A restored choice is matched by payType rather than by reference, so it still
            // matches when the list holds different objects. The field is then repointed to the
            // matching entity. If nothing matches, no row is marked and the old entity stays
            // selected.
            if (selectedEntity != null)
            {
                for (var i = 0; i < payTypeEntityList.Count; i++)
                {
                    ItemData itemData = new ItemData();
                    itemData.entity = payTypeEntityList[i];
                    if (selectedEntity.payType == itemData.entity.payType)
                    {
                        itemData.isSelected = true;
                        selectedEntity = itemData.entity;
                    }
                    else
                    {
                        itemData.isSelected = false;
                    }
                    itemData.isUsing = true;
                    itemDatas.Add(itemData);
                }
            }
            else
            {
                // With no prior choice, the first unmasked type is preselected. After sorting,
                // this is index 0 whenever any usable type exists. If all types are masked,
                // nothing is selected.
                for (var i = 0; i < payTypeEntityList.Count; i++)
                {
                    ItemData itemData = new ItemData();
                    itemData.entity = payTypeEntityList[i];
                    itemData.isSelected = false;
                    itemData.isUsing = true;
                    itemDatas.Add(itemData);
                }

                for (var i = 0; i < itemDatas.Count; i++)
                {
                    if (itemDatas[i].entity.displayMask == false)
                    {
                        itemDatas[i].isSelected = true;
                        selectedEntity = itemDatas[i].entity;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 支付渠道列表排序
    /// </summary>
    private void SortPayList()
    {
        // Stable partition: unmasked types come first and masked ones after, and each group keeps
        // its original order. For example, [A(masked), B, C(masked), D] becomes [B, D, A, C].
        List<PayTypeEntity> noMaskList = new List<PayTypeEntity>();
        List<PayTypeEntity> maskList = new List<PayTypeEntity>();
        for (var i = 0; i < payTypeEntityList.Count; i++)
        {
            if (payTypeEntityList[i].displayMask == false)
            {
                noMaskList.Add(payTypeEntityList[i]);//添加可用支付渠道
            }
            else
            {
                maskList.Add(payTypeEntityList[i]);//添加不可用支付渠道
            }
        }
        // The list is rebuilt in place, so the field keeps the same List object.
        payTypeEntityList.Clear();
        payTypeEntityList.AddRange(noMaskList);
        payTypeEntityList.AddRange(maskList);
    }

    /// <summary>
    /// Measures a row by writing its label into the hidden template Text and reading
    /// preferredHeight. The label must therefore be built exactly as UpdateItem builds it.
    /// </summary>
    private Vector2 ItemSize(int index)
    {
        // A negative index yields a 1×1 size.
        if (index < 0) { return Vector2.one; }

        var data = this.itemDatas[index];
        string platformText = data.entity.displayTips;

        // For card types "0" and "1", the tips are appended directly and brackets are normalized.
        // Full-width brackets become ASCII with a leading space; otherwise each ASCII '(' gets a
        // space before it. For example, "Card" + "(1234)" gives "Card (1234)". Other types wrap
        // the tips in brackets.
        if (data.entity.cardType.Equals("0") ||
            data.entity.cardType.Equals("1")) {
            String displayResult = data.entity.displayName + platformText;
            if (displayResult.Contains("（")) {
                displayResult = displayResult.Replace("（", " (");
                displayResult = displayResult.Replace("）", ")");
            } else if (displayResult.Contains("(")) {
                displayResult = displayResult.Replace("(", " (");
            }
            view.itemTemplateText.text = displayResult;
        } else {
            view.itemTemplateText.text = data.entity.displayName + " (" + platformText + ")";
        }

        // Text taller than 48 gets 16 added, and shorter text gets a fixed 64. For example,
        // preferred 70 gives 86 and preferred 30 gives 64. Width is always 300.
        float height = itemInitHeight;
        if (view.itemTemplateText.preferredHeight > itemInitHeight)
        {
            height = view.itemTemplateText.preferredHeight + itemExtraHeight;
        }
        else
        {
            height = itemInitHeight + itemExtraHeight;
        }

        return new Vector2(300, height);
    }

    /// <summary>
    /// Fills a row for the given index: icon, label, disabled mask, check mark, and click and hover
    /// handlers for usable types.
    /// </summary>
    private void UpdateItem(int index, object _dat, RectTransform item)
    {
        var data = _dat as ItemData;
        PayTypeEntity entity = data.entity;

        Image imgIcon = item.Find("img_icon").GetComponent<Image>();
        var icon = EntityResUtil.GetImageByEntity(entity);
        // Types without their own icon fall back to a default sprite from the shared atlas bundle.
        if (icon != null)
        {
            imgIcon.sprite = icon;
        }
        else
        {
            imgIcon.sprite = AssetBundleMgr.FindSprite("atlas.unity3d", "operationUI", "icon_default");
        }

        Text itemText = item.Find("payDisplay").GetComponent<Text>();
        string platformText = entity.displayTips;
        // This label logic must stay identical to ItemSize's, or measured heights will not fit the
        // shown text.
        if (entity.cardType.Equals("0") ||
            entity.cardType.Equals("1")) {
            String displayResult = entity.displayName + platformText;
            if (displayResult.Contains("（")) {
                displayResult = displayResult.Replace("（", " (");
                displayResult = displayResult.Replace("）", ")");
            } else if (displayResult.Contains("(")) {
                displayResult = displayResult.Replace("(", " (");
            }
            itemText.text = displayResult;
        } else {
            itemText.text = entity.displayName + " (" + platformText + ")";
        }
      
        Transform imgWarningMaskTfm = item.Find("ImageDisablMask");
        imgWarningMaskTfm.gameObject.SetActive(entity.displayMask);//支付是否可用状态
        Transform imgMarkTfm = item.Find("selectBg/selectMark");
        imgMarkTfm.gameObject.SetActive(data.isSelected);//支付渠道被选中状态

        ButtonEx btn = item.Find("ItemBtn").GetComponent<ButtonEx>();

        // Masked rows return before handlers are assigned, so this call gives them no click or
        // hover behavior.
        if (entity.displayMask)//该支付渠道不可用时
        {
            return;
        }

        // A click selects this row, clears every other row by the captured index, and refreshes
        // the list so the check marks redraw.
        btn.PointerClick = delegate (ButtonEx o, object dat)
        {
            data.isSelected = true;
            selectedEntity = data.entity;
            for (int i = 0; i < itemDatas.Count; i++)
            {
                if (index != i)
                {
                    itemDatas[i].isSelected = false;
                }
            }
            view.scrollView.UpdateData();//刷新数据
        };

        btn.isUsingAnimation = false;
        // Hover darkens the row. Exit restores the image color captured from the protocol link.
        btn.PointerEnter = delegate (ButtonEx o, object e)
        {
            o.Image.color = new Color(0f, 0f, 0f, 0.4f);
        };
        btn.PointerExit = delegate (ButtonEx o, object e)
        {
            btn.Image.color = imgTipStartColor;
        };
    }
      
    /// <summary>
    /// 初始化事件监听
    /// </summary>
    private void InitEvent()
    {
        view.payButton.PointerClick = this.PayButtonClick;
        view.payButton.isChangeScale = true;
        view.payButton.isUsingAnimation = false;

        view.backButton.PointerClick = this.BackButtonClick;
        view.backButton.isChangeScale = true;
        view.backButton.isUsingAnimation = false;
        // The back button's hover tints its child image, and exit resets it to white.
        var bgImg = view.backButton.transform.Find("Image").GetComponent<Image>();
        view.backButton.PointerEnter = delegate (ButtonEx o, object e)
        {
            bgImg.color = texTipColor;
        };
        view.backButton.PointerExit = delegate (ButtonEx o, object e)
        {
            bgImg.color = new Color(1f, 1f, 1f, 1f);
        };

        view.protocolLinkBtn.PointerClick = this.OnProtocolLinkClick;
        view.protocolLinkBtn.isUsingAnimation = false;
        view.protocolLinkBtn.PointerEnter = this.ProtocolLinkEnter;
        view.protocolLinkBtn.PointerExit = this.ProtocolLinkExit;

        view.privacyLinkBtn.PointerClick = this.OnPrivacyLinkClick;
        view.privacyLinkBtn.isUsingAnimation = false;
        view.privacyLinkBtn.PointerEnter = this.PrivacyLinkEnter;
        view.privacyLinkBtn.PointerExit = this.PrivacyLinkExit;

        // Baseline colors and font size are captured from the protocol link. They are reused to
        // reset both links and the list rows.
        imgTipStartColor = view.protocolLinkBtn.Image.color;
        texTipStartColor = view.protocolLinkBtn.Text.color;
        fontSize = view.protocolLinkBtn.Text.fontSize;

        // Swipes are added here, removed when a pop-up opens or on Dispose, and re-added by
        // ReuseTouchEvent. Each += needs a matching -=, or one swipe would move the list more than
        // once.
        HVRController.SwipeUpEvent += this.TouchSwipeUp;
        HVRController.SwipeDownEvent += this.TouchSwipeDown;
    }

    /// <summary>
    /// 隐私协议按钮的事件
    /// </summary>
    private void OnPrivacyLinkClick(ButtonEx btn, object data)
    {
        // Opening the pop-up hides this page's model and detaches swipes so that only the pop-up
        // scrolls. The pop-up's back button reactivates the model and calls ReuseTouchEvent.
        ShowPopWindow<UIPrivate>();
        Model.SetActive(false);
        HVRController.SwipeUpEvent -= this.TouchSwipeUp;
        HVRController.SwipeDownEvent -= this.TouchSwipeDown;

        // Hover styling is reset by hand so the link looks normal when the page is shown again.
        btn.OnPointerExit(null);
    }

    private void PrivacyLinkEnter(ButtonEx btn, object data)
    {
        btn.Text.color = texTipColor;
        // Hover enlarges the text by 2 points over the captured size.
        btn.Text.fontSize = fontSize + 2;
    }

    private void PrivacyLinkExit(ButtonEx btn, object data)
    {
        btn.Text.color = texTipStartColor;
        btn.Text.fontSize = fontSize;
    }

    /// <summary>
    /// 协议按钮的事件
    /// </summary>
    private void OnProtocolLinkClick(ButtonEx btn, object data)
    {
        ShowPopWindow<UIProtocol>();
        Model.SetActive(false);
        HVRController.SwipeUpEvent -= this.TouchSwipeUp;
        HVRController.SwipeDownEvent -= this.TouchSwipeDown;

        btn.OnPointerExit(null);
    }

    private void ProtocolLinkEnter(ButtonEx btn, object data)
    {
        btn.Text.color = texTipColor;
        btn.Text.fontSize = fontSize + 2;
    }

    private void ProtocolLinkExit(ButtonEx btn, object data)
    {
        btn.Text.color = texTipStartColor;
        btn.Text.fontSize = fontSize;
    }

    /// <summary>
    /// 重新响应touch事件
    /// </summary>
    public void ReuseTouchEvent()
    {
        // Called by the pop-ups when they close, to pair with the removal made when they opened.
        HVRController.SwipeUpEvent += this.TouchSwipeUp;
        HVRController.SwipeDownEvent += this.TouchSwipeDown;
    }

    /// <summary>
    /// 触摸板上划事件
    /// </summary>
    private void TouchSwipeUp()
    {
        // An up-swipe moves toward the top at 1, and values within 0.001 of 1 snap to 1. For
        // example, with 4 rows, 0.6 becomes 0.8.
        view.scrollView.verticalNormalizedPosition += this.itemStep;
        if (Math.Abs(view.scrollView.verticalNormalizedPosition - 1) < 0.001f)
        {
            view.scrollView.verticalNormalizedPosition = 1;
        }
        view.scrollView.UpdateData(true);
    }

    /// <summary>
    /// 触摸板下划事件
    /// </summary>
    private void TouchSwipeDown()
    {
        // A down-swipe moves toward 0, and values within 0.001 of 0 snap to 0.
        view.scrollView.verticalNormalizedPosition -= this.itemStep;
        if (Math.Abs(view.scrollView.verticalNormalizedPosition) < 0.001f)
        {
            view.scrollView.verticalNormalizedPosition = 0;
        }
        view.scrollView.UpdateData(true);
    }

    /// <summary>
    /// 存储跳转
    /// </summary>
    public override void Save()
    {
        // Only tempData is persisted, and it is set when pay is clicked. A Save before any pay
        // click stores null.
        DataContext = tempData;
        base.Save();
    }

    /// <summary>
    /// 恢复跳转
    /// </summary>
    public override void Recovery()
    {
        // Restores the choice and the order data. PayTypeListDeal uses the restored selectedEntity
        // to re-mark its row by payType.
        tempData = DataContext as PayData;
        if (tempData != null)
        {
            selectedEntity = tempData.selectedEntity;
            mPayData = tempData.payMsgEntity;
        }
        else
        {
            Log.Info(TAG, "Recovery tempData is null");
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        // The controller events are static, so they are detached here to stop them calling into a
        // disposed page.
        HVRController.SwipeUpEvent -= this.TouchSwipeUp;
        HVRController.SwipeDownEvent -= this.TouchSwipeDown;
        view = null;
        tempData = null;
        selectedEntity = null;
        mPayData = null;
    }

    /// <summary>
    /// 右下角支付按钮的事件
    /// </summary>
    private void PayButtonClick(ButtonEx btn, object data)
    {
        Log.Info(TAG, "PayButtonEvent");
        // A choice without a sequenceNo counts as no choice, and a localized prompt dialog is
        // shown instead of proceeding.
        string sequenceNo = selectedEntity != null ? selectedEntity.sequenceNo : null;
        if (string.IsNullOrEmpty(sequenceNo))
        {
            var wordTip = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_select_pay_channel_first");
            UIMessageDialog dialog = LoadPage<UIMessageDialog>();
            dialog.SetContent(wordTip, Constant.CodeCancelPay);
        }
        else
        {
            // The snapshot handed to the password page is the same object Save later stores.
            tempData = new PayData();
            tempData.payMsgEntity = mPayData;
            tempData.selectedEntity = selectedEntity;
            ReportEvent("iap_payment_cashier_click_confirm");
            LoadPage<UIPassWord>(tempData);
        }

        btn.OnPointerExit(null);
    }

    /// <summary>
    /// 左上角返回页面
    /// </summary>
    private void BackButtonClick(ButtonEx btn, object data)
    {
        // The quit prompt opens over this page. The model stays active and swipes stay attached.
        ShowPopWindow<UIQuitPay>();
        btn.OnPointerExit(null);
    }
}
