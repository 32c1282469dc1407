/*
 * Payment success page that takes a PayData as its data context and shows a success hint, the paid
 * amount and a confirm button. The texts are filled only on Android. On confirm, it opens the
 * no-network page when the internet is unreachable, or otherwise asks StoneBridge to report the
 * result. In both cases it then sends a BI click event carrying the selected pay type and request
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using LightCore;
using VRPayScripts.Common;
using VRPayScripts.Pay;

public class PayResultView
{
    public Text _payHint;
    public Text _payAmount;
    public Text _textBtn;
    public ButtonEx _btnConfirm;//Confirm
}

public class UIPaySuccess : UIPage
{
    private static readonly string TAG = "UIPaySuccess";

    private PayResultView view;
    private PayData payData;

    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        view = new PayResultView();
        this.Model = UIPool.LoadSync(GlobalConfigs.UIPaySuccess);

        if (this.Model == null)
        {
            Log.Info(TAG, "model is null");
            return;
        }
        base.Initial(parent, dat);
        // The cast yields null if the page was loaded with other data; SetTextString checks for
        // that, but ReportEvent reads payData's fields directly.
        payData = DataContext as PayData;
        InitElement(this.Model.transform);

        if (Application.platform == RuntimePlatform.Android)
        {
            SetTextString();
        }

        InitEvent();
    }

    private void InitElement(Transform tfm)
    {
        view._payHint = tfm.GetItemByPath<Text>("TextPayHint", TAG);
        view._payAmount = tfm.GetItemByPath<Text>("TextAmount", TAG);
        view._textBtn = tfm.GetItemByPath<Text>("ConfirmBtn/Text", TAG);
        view._btnConfirm = tfm.GetItemByPath<ButtonEx>("ConfirmBtn", TAG);
    }

    private void InitEvent()
    {
        // Requires ConfirmBtn to have been found in InitElement, because _btnConfirm is used
        // without a check.
        view._btnConfirm.PointerClick = (btn, arg) => {
            ConfirmEvent();
        };
    }
    /// <summary>
    /// set language
    /// </summary>
    private void SetTextString()
    {
        view._payHint.text = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_pay_success");

        if (payData != null)
        {
            PayMsgEntity payMsgEntity = payData.payMsgEntity;
            if (payMsgEntity != null)
            {
                // The amount is shown as received after a yuan sign; for example, an
                // actualPayAmount of "6.00" displays as ¥6.00.
                view._payAmount.text = "¥" + payMsgEntity.actualPayAmount;
            }
        }
        view._textBtn.text = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_confirm");
    }
    /// <summary>
    /// onclick is used here, not onpressed
    /// </summary>
    private void ConfirmEvent()
    {
        StartReportPayResult();
        // Runs after StartReportPayResult whichever branch that took, including the no-network
        // one.
        ReportEvent("iap_payment_cashier_result_click_know");
    }
    /// <summary>
    /// show network abnormal when network is unreachable
    /// </summary>
    public void StartReportPayResult()
    {
        // Only NotReachable leads to the no-network page; both carrier and local-network
        // reachability go on to report the result.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Log.Info(TAG, "network is unavailable");
            LightCore.UIPage.LoadPage<UINetWork>();
        }
        else
        {
            Log.Info(TAG, "StartReportPayResult");
            StoneBridge.Instance.StartCommand("ACTION_REPORT_RESULT");
        }
    }
    /// <summary>
    /// report bi
    /// </summary>
    /// <param name="eventId"></param>
    private void ReportEvent(string eventId)
    {
        // Requires payData, its selectedEntity and its payMsgEntity all to be non-null.
        ReportBiData.GetInstance().ExcuteReport("iap_payment_cashier_result", eventId, payData.selectedEntity.payType, payData.payMsgEntity.requestId);
    }
}

public class PayData
{
    /// <summary>
    /// Supplies the payType sent in the BI event, while payMsgEntity supplies the amount and the
    /// request id.
    /// </summary>
    public PayTypeEntity selectedEntity;
    public PayMsgEntity payMsgEntity;
}
