/*
 * Loads the cashier data, the last step before payment, and decides whether the payment page can
 * open. The reply is JSON nested three deep: the envelope's message is a PayInfoEntity whose
 * payMsg and payTypeList fields are themselves JSON strings, parsed into the cached order details
 * and channel list. DealPayInfo then checks the password and payment-method flags in a fixed order
 * and either shows the first matching error or loads UIPaying; the getters expose the cached data
 * afterwards.
 */
using System;
using System.Collections.Generic;
using LightCore;
using UnityEngine;
using UnityEngine.UI;
using VRPayScripts.Common;

/// <summary>
/// JsonUtility can't parse a bare top-level JSON array, so the list sits inside an object; the
/// payTypeList string must be an object with a payChannelList field.
/// </summary>
[System.Serializable]
internal class PayChannelList
{
	public List<PayTypeEntity> payChannelList;
}

namespace VRPayScripts.Pay
{
    public class QueryPayInfo
    {
        private const string Tag = "QueryPayInfo";
        /// <summary>
        /// Created on the first GetInstance call.
        /// </summary>
        private static QueryPayInfo instance;

        private PayMsgEntity _payMsg;
        /// <summary>
        /// Starts as an empty wrapper, so getPayTypeList returns null instead of throwing before
        /// any cashier data arrives.
        /// </summary>
        private PayChannelList _payTypeList = new PayChannelList();
        /// <summary>
        /// The flags are kept as strings, and only the exact text "true" counts as set.
        /// </summary>
        private string _isSetPW;
        private string _signNo;
        private string _isVRSign;
        private string _isBindBankCard;
        private string _isHcoinAvailable;
        private string _isLessThanMaxLimit;
        public bool isLocked = false;
        public string lockedTips;

        public static QueryPayInfo GetInstance()
        {
            if (instance == null)
            {
                instance = new QueryPayInfo();
            }

            return instance;
        }

        public PayMsgEntity getPayMsgEntity()
        {
            return _payMsg;
        }

        public List<PayTypeEntity> getPayTypeList()
        {
            // Returns null until a payTypeList has been parsed successfully.
            return _payTypeList.payChannelList;
        }

        public void GetPayInfo()
        {
            Log.Info(Tag, TAGMessage.GetPayInfo);
            StoneBridge.Instance.StartCommandCommon("OnGetPayInfoResult", "ACTION_GET_CASHIER_COUNTER_DATA");
        }

        public void OnGetPayInfoResult(string message)
        {
            Log.Info(Tag, "OnGetPayInfoResult");
            try
            {
                var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
                if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
                {
                    Log.Info(Tag, "GetPayInfo responseCode SUCCESS");
                    try
                    {
                        // The inner try keeps a malformed message apart from a malformed envelope
                        // in the logs.
                        var payInfo = JsonUtility.FromJson<PayInfoEntity>(unity.message);
                        ExtractPayInfo(payInfo);
                    }
                    catch (Exception e)
                    {
                        Log.Info(Tag, "JSONException " + e);
                    }
                }
                else
                {
                    Log.Info(Tag, "GetPayInfo responseCode ERROR");

                    string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_fail");
                    UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                    dialog.SetContent(msg, Constant.CodeCommonError);
                    ReportBiData.GetInstance().ExcuteReportErrors(ReportBiData.IAP_PAYMENT_CASHIER, msg);
                }
            }
            catch (Exception e)
            {
                Log.Info(Tag, "JSONException " + e);
            }
        }

        /// <summary>
        /// Parses the two nested JSON strings before copying the flags. If the second parse throws,
        /// _payMsg is already replaced but the flags keep their earlier values and DealPayInfo
        /// doesn't run, so no page or dialog opens.
        /// </summary>
        private void ExtractPayInfo(PayInfoEntity payInfo)
        {
            Log.Info(Tag, "ExtractPayInfo");
            // A null payInfo is reported to analytics before returning, while the parse failures
            // below are only logged.
            if (payInfo == null)
            {
                Log.Info(Tag, "PayInfo is null");
                ReportBiData.GetInstance().ExcuteReportErrors(ReportBiData.IAP_PAYMENT_CASHIER, "PayInfo is null");
                return;
            }

            try
            {
                _payMsg = JsonUtility.FromJson<PayMsgEntity>(payInfo.payMsg);
                _payTypeList = JsonUtility.FromJson<PayChannelList>(payInfo.payTypeList) ?? new PayChannelList();
                _isSetPW = payInfo.isSetPW;
                _signNo = payInfo.signNo;
                _isVRSign = payInfo.isVRSign;
                _isBindBankCard = payInfo.isBindBankCard;
                _isHcoinAvailable = payInfo.isHcoinAvailable;
                _isLessThanMaxLimit = payInfo.isLessThanMaxLimit;

                DealPayInfo();
            }
            catch (Exception e)
            {
                Log.Info(Tag, "JSONException " + e);
            }
        }

        /// <summary>
        /// The checks run in order and the first true one wins, so a missing password hides every
        /// other problem. Example: isSetPW "true" with isVRSign, isHcoinAvailable and
        /// isBindBankCard all "false" fails the second check and shows the not-signed text,
        /// whatever isLessThanMaxLimit says.
        /// </summary>
        private void DealPayInfo()
        {
            Log.Info(Tag, "DealPayInfo Multi-condition judgment ");
            if (!"true".Equals(_isSetPW))
            {
                Log.Info(Tag, "No payment password set");
                string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_not_set_pwd");

                UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                dialog.SetContent(msg, Constant.CodeCommonError);

                ReportBiData.GetInstance().ExcuteReportErrors(ReportBiData.IAP_PAYMENT_CASHIER, msg);
            }
            else if (!"true".Equals(_isVRSign) && !"true".Equals(_isHcoinAvailable) && !"true".Equals(_isBindBankCard))
            {
                Log.Info(Tag, "No available payType");
                string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_vrpay_not_sign");

                UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                dialog.SetContent(msg, Constant.CodeCommonError);

                ReportBiData.GetInstance().ExcuteReportErrors(ReportBiData.IAP_PAYMENT_CASHIER, msg);
            }
            else if (!"true".Equals(_isLessThanMaxLimit) && !"true".Equals(_isHcoinAvailable) &&
                     !"true".Equals(_isBindBankCard))
            {
                Log.Info(Tag, "Exceed payment limit");
                string msg = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_pay_amount_overflow");

                UIMessageDialog dialog = UIPage.LoadPage<UIMessageDialog>();
                dialog.SetContent(msg, Constant.CodeCommonError);
                ReportBiData.GetInstance().ExcuteReportErrors(ReportBiData.IAP_PAYMENT_CASHIER, msg);
            }
            else
            {
                /** 正常 弹出对应的支付页面 */
                UIPage.LoadPage<UIPaying>();
            }
        }
    }
}
