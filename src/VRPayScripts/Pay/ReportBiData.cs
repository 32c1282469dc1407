/*
 * Sends analytics events to the platform as JSON through StartCommand, which, unlike the
 * presenters' calls, names no result callback. ReportBiEntity is the payload; JsonUtility writes
 * every public field, so fields left unset go out as empty strings. ExcuteReport carries page and
 * click events, and ExcuteReportErrors carries failures.
 */
namespace VRPayScripts.Pay
{
    /// <summary>
    /// Needs Serializable for JsonUtility to serialize it; field names become the JSON keys, so
    /// renaming one changes the payload.
    /// </summary>
    [System.Serializable]
    public class ReportBiEntity
    {
        public string eventId;
        public string pageId;
        public string payType;
        public string requestId;
        public string errorTip;
    }

    public class ReportBiData
    {
        private const string TAG = "ReportBiData";
        private static ReportBiData instance = null;

        public const string TYPE_SHOW_PAGE = "1"; //拉起支付
        public const string TYPE_EXIT_PAGE = "2"; //退出支付
        public const string TYPE_CLICK = "3"; //点击确认
        
        #region event_id

        /// <summary>
        /// The only event id fixed in this class; ExcuteReport takes its event id from the caller.
        /// </summary>
        public const string IAP_PAYMENT_ERROR_EVENT = "iap_payment_error_event";

        #endregion

        #region page_id

        public const string IAP_PAYMENT_LAUCH = "iap_payment_lauch";
        public const string IAP_PAYMENT_CASHIER = "iap_payment_cashier";
        public const string IAP_PAYMENT_CASHIER_CLICK_CONFIRM = "iap_payment_cashier_click_confirm";
        public const string IAP_PAYMENT_CASHIER_CLICK_BACK = "iap_payment_cashier_click_back";

        public const string IAP_PAYMENT_CASHIER_PWDPAY = "iap_payment_cashier_pwdpay";
        public const string IAP_PAYMENT_CASHIER_PWDPAY_CLICK_CANCEL = "iap_payment_cashier_pwdpay_click_cancel";
        public const string IAP_PAYMENT_CASHIER_PWDPAY_CLICK_BACK = "iap_payment_cashier_pwdpay_click_back";

        public const string IAP_PAYMENT_CASHIER_RESULT = "iap_payment_cashier_result";
        public const string IAP_PAYMENT_CASHIER_RESULT_CLICK_KNOW = "iap_payment_cashier_result_click_know";
        public const string IAP_PAYMENT_CASHIER_RESULT_CLICK_BACK = "iap_payment_cashier_result_click_back";

        #endregion

        /**
     * 单例构造方法
     *
     * @return
     */
        public static ReportBiData GetInstance()
        {
            if (instance == null)
            {
                instance = new ReportBiData();
            }

            return instance;
        }

        /// <summary>
        /// Leaves errorTip unset, so it goes out empty.
        /// </summary>
        public void ExcuteReport(string pageId, string eventId, string payType, string requestId)
        {
            var o = new ReportBiEntity();
            o.pageId = pageId;
            o.eventId = eventId;
            o.payType = payType;
            o.requestId = requestId;

            string json = UnityEngine.JsonUtility.ToJson(o);

            StoneBridge.Instance.StartCommand("ACTION_REPORT_BI", json);
        }

        /// <summary>
        /// Every presenter failure in the chain comes through here with IAP_PAYMENT_CASHIER and the
        /// localized dialog text as the tip; payType and requestId stay unset.
        /// </summary>
        public void ExcuteReportErrors(string pageId, string errorTips)
        {
	        var o = new ReportBiEntity();
            o.eventId = IAP_PAYMENT_ERROR_EVENT;
            o.pageId = pageId;
            o.errorTip = errorTips;

            string json = UnityEngine.JsonUtility.ToJson(o);

            StoneBridge.Instance.StartCommand("ACTION_REPORT_BI", json);
        }
    }
}
