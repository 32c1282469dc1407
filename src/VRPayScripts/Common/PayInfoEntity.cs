/*
 * Serializable models of the pay-info reply, the order summary and a single payment option.
 */
using System;
using UnityEngine;

namespace VRPayScripts.Common
{
    /// <summary>
    /// 获取支付信息返回结果
    /// </summary>
    [Serializable]
    public class PayInfoEntity
    {
        public string payMsg;
        /// <summary>
        /// payMsg and payTypeList are plain strings, not nested PayMsgEntity or PayTypeEntity
        /// objects.
        /// </summary>
        public string payTypeList;
        /// <summary>
        /// The yes/no flags here are strings, unlike the bool displayMask in PayTypeEntity.
        /// </summary>
        public string isSetPW;
        public string signNo;
        public string isVRSign;
        public string isBindBankCard;
        public string isHcoinAvailable;
        public string isLessThanMaxLimit;
    }

    [Serializable]
    public class PayMsgEntity
    {
        public string productName;
        public string merchantName;
        /// <summary>
        /// Amounts are stored as strings.
        /// </summary>
        public string totalAmount;
        public string actualPayAmount;
        public string accountName;
        public string requestId;
    }

    [Serializable]
    public class PayTypeEntity
    {
        public string sequenceNo;
        public string displayName;
        public string displayTips;
        public string channel;
        public string payType;
        public bool displayMask;
        public string cardName;
        public string cardType;
        public string cardNum;
    }
}
