/*
 * Holds the text labels, buttons, scroll view and item template of a payment confirmation screen
 * as public fields. It has no logic of its own, so whichever code builds the screen must assign
 * each field before anything reads it.
 */
using System;
using System.Diagnostics;
using LightCore;
using UnityEngine;
using UnityEngine.UI;
using VRPayScripts.Common;
using VRPayScripts.Pay;
using Object = System.Object;


public class PayingView
{
    public Text hwpay_app_name_HiPayment;
    public Text hwpay_pay_product_name;
    public Text productName;
    public Text hwpay_meramount;
    public Text originalPayAmount;
    public Text hwpay_amount;
    public Text actualPayAmount;
    public Text hwvrpay_confirm_pay;

    /*payChannelButton*/
    public Text hwpay_select_title;

    public ButtonEx backButton;//Switch
    public ButtonEx payButton;//Confirm
    public ButtonEx protocolLinkBtn;
    public ButtonEx privacyLinkBtn;
    public Text protocolLinkText;
    public Text privacyLinkText;
    /*channelSelect*/
    public ScrollView scrollView;
    public RectTransform itemTemplate;
    public Text itemTemplateText;
}
