/*
 * Drives the cashier end to end through the CashierTest helpers. Start boots it, optionally with a
 * callback that edits the configured replies. Run feeds scripted steps such as waits, clicks,
 * swipes, home presses and network changes. The assertions then read Sent, the ordered action
 * strings the cashier sends out, and Screen, text lines of UI paths with their text or sprite.
 * Some tests call Start a second time to check another branch within the same test. The last tests
 * skip the pages and drive the timer, event and reference-count helpers directly.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using HVRCORE;
using LightCore;
using UnityEngine;
using UnityEngine.UI;
using VRPayScripts.Pay;
using Xunit;
using Wallet = com.galvorio.pay.vrpay.stone.StoneBridge;

/// <summary>
/// Counts each OnNoRef call, so the reference-count tests can see exactly when the count reached
/// zero or went below it.
/// </summary>
internal class Counted : RefCounter
{
    public int noRefCalls;

    public override void OnNoRef()
    {
        noRefCalls++;
    }
}

/// <summary>One test for each feature of the cashier, run from the start as the headset runs it.</summary>
public class FeatureTests : CashierTest
{
    /// <summary>
    /// Pay-result reply with eventFlag true and returnCode "0". Tests pass it to reach the success
    /// page; without it the result query reports the order unpaid.
    /// </summary>
    private const string PaidForTests = "{\"eventFlag\":true,\"returnCode\":\"0\",\"returnDesc\":\"\"}";

    /// <summary>
    /// Throws on every Update while attached, so the log test can see how an exception raised
    /// inside a frame is reported.
    /// </summary>
    private class Faulty : MonoBehaviour
    {
        private void Update()
        {
            throw new InvalidOperationException("broken");
        }
    }

    [Fact]
    public void StartLoadsBundlesSendsTheRootCheckAndTicksTimers()
    {
        Start();
        // Half a second lets the start-up bundles load and the timers tick before Screen and the
        // panel position are read.
        Run("wait 0.5");

        // The root check is the first action sent, before sign-in.
        Assert.Equal("ACTION_CHECK_DEVICE_ROOT", Sent[0]);
        Assert.Contains("Content/PayTypeItem0/img_icon [payType_airpay]", Screen);
        // After start-up the UI panel sits exactly where the mirror object is.
        Assert.Equal(GameObject.Find("mirror").transform.position, GameObject.Find("UIPanel").transform.position);
    }

    [Fact]
    public void RootCheckResultSetsTheLanguageAndOpensTheRootPage()
    {
        // The setup callback reports a rooted device and a traditional-Chinese language, so the
        // root result must also carry the language into DataCenter.
        Start(w => { w["rooted"] = true; w["language"] = "zh_tw-TW"; });
        Run("wait 0.1");

        Assert.Equal("zh_tw-TW", DataCenter.language);
        Assert.Contains("Root/TextTitle: 提示", Screen);
        // The root page stops the chain until the user chooses, so sign-in is not sent yet.
        Assert.DoesNotContain("ACTION_LOGIN_ACCOUNT", Sent);
    }

    [Fact]
    public void RootedDevicePageContinuesOrCancels()
    {
        Start(w => { w["rooted"] = true; w["language"] = "zh_cn-CN"; });
        Run("wait 0.1");
        string content = Get<Text>("Root/TextContent").text;
        // Non-breaking spaces around VR keep the Latin word joined to the Chinese text on either
        // side.
        Assert.Contains("\u00A0VR\u00A0支付\u00A0", content);
        // No ordinary space may remain, or the line could wrap at it.
        Assert.DoesNotContain(" ", content);

        // Continue resumes the chain at sign-in and leads to the cashier with its Chinese pay
        // button.
        Run("click ButtonContinue");
        Assert.Contains("ACTION_LOGIN_ACCOUNT", Sent);
        Assert.Contains("PayType/Button/BtnPay: 支付", Screen);

        // A second run with only the rooted flag set checks that Cancel exits with code 30000.
        Start(w => w["rooted"] = true);
        Run("wait 0.1", "click ButtonCancel");
        Assert.Equal("ACTION_EXIT_PAY 30000", Sent.Last());
        Assert.True(headset.exited);
    }

    [Fact]
    public void LoadingPageShowsItsTipAndTurnsTheSpinner()
    {
        Start();
        // One frame is enough for the loading page to appear; its spinner angle is read as the
        // baseline.
        headset.Frame();
        Assert.Contains("Loading/Text: VR Pay", Screen);
        var spinner = headset.canvas.Find("Loading/Image");
        float angle = spinner.localEulerAngles.z;

        headset.Frame();
        headset.Frame();

        // Two more frames must add exactly 6 degrees to the spinner's z angle.
        Assert.Equal(angle + 6, spinner.localEulerAngles.z);
    }

    [Fact]
    public void SignInOutsideTheServiceAreaShowsDialog30011()
    {
        // Outside the service area, sign-in shows the region dialog and the chain stops before
        // GRS.
        Start(w => w["inServiceArea"] = false);
        Run("wait 0.1");

        Assert.Contains("MessageDialog/TextContent: Your account region differs from the app store region.", Screen);
        Assert.DoesNotContain("ACTION_GRS", Sent);
        Run("click Button");
        // Closing that dialog exits with the region code 30011.
        Assert.Equal("ACTION_EXIT_PAY 30011", Sent.Last());
    }

    [Fact]
    public void CheckoutChainRunsInOrderAndAFailureShowsPayFailed()
    {
        Start();
        Run("wait 0.1");
        // The first eight actions must come in exactly this order: each step is sent only after
        // the previous one answers.
        Assert.Equal(new[] { "ACTION_CHECK_DEVICE_ROOT", "ACTION_LOGIN_ACCOUNT", "ACTION_GRS", "ACTION_QUERY_WALLET", "ACTION_QUERY_VR_SUBSCRIBE", "ACTION_DEVELOP_SIGN", "ACTION_QUERY_CONFIG_DICT", "ACTION_GET_CASHIER_COUNTER_DATA" }, Sent.Take(8));

        // Failing the subscription query breaks the chain there, so the developer-sign step is
        // never sent.
        Start(w => w["failing"]["ACTION_QUERY_VR_SUBSCRIBE"] = "0");
        Run("wait 0.1");
        Assert.Contains("MessageDialog/TextContent: Payment failed. Please try again later.", Screen);
        Assert.DoesNotContain("ACTION_DEVELOP_SIGN", Sent);
        // The failure is also reported to analytics with the dialog text as its error tip.
        Assert.Contains(Sent, s => s.StartsWith("ACTION_REPORT_BI") && s.Contains("\"errorTip\":\"Payment failed. Please try again later.\""));
        Run("click Button");
        // Closing the pay-failed dialog exits with -1.
        Assert.Equal("ACTION_EXIT_PAY -1", Sent.Last());
    }

    [Fact]
    public void CashierDataWithoutAPasswordShowsItsDialog()
    {
        // Cashier data saying no password is set triggers the password dialog.
        Start(w => w["cashier"]["isSetPW"] = "false");
        Run("wait 0.1");

        Assert.Contains("MessageDialog/TextContent: Set a payment password in the wallet first.", Screen);
        Assert.Contains(Sent, s => s.Contains("\"errorTip\":\"Set a payment password in the wallet first.\""));
        // The order's request id is already parsed and stored by the time the dialog appears.
        Assert.Equal("REQ-20261218-0001", QueryPayInfo.GetInstance().getPayMsgEntity().requestId);
    }

    [Fact]
    public void CashierPageShowsTheOrderAndSelectsUsableChannels()
    {
        StartCashier();
        string screen = Screen;
        Assert.Contains("PayMessage/title: VR Pay", screen);
        Assert.Contains("ProductTfm/PruduceContent: Starfall Arena - 500 crystals", screen);
        Assert.Contains("ProductPrice/PriceContent: ¥30.00", screen);
        Assert.Contains("AmountToBePaid/ToBePaidContent: ¥25.00", screen);
        Assert.Contains("PrivateLink/Text: About VR Pay and privacy", screen);
        Assert.Contains("PayTypeItem0/payDisplay: Alipay (account)", screen);
        // The first usable channel is selected when the page opens.
        Assert.Contains("PayTypeItem0/selectBg/selectMark", screen);
        // Item 2 carries the disabled mask.
        Assert.Contains("PayTypeItem2/ImageDisablMask", screen);

        // Clicking the masked item leaves the selection on item 0.
        Run("click PayTypeItem2/ItemBtn");
        Assert.Contains("PayTypeItem0/selectBg/selectMark", Screen);
        // Clicking a usable item moves the single selection mark to it.
        Run("click PayTypeItem1/ItemBtn");
        Assert.Contains("PayTypeItem1/selectBg/selectMark", Screen);
        Assert.DoesNotContain("PayTypeItem0/selectBg/selectMark", Screen);

        // Opening the password page and cancelling back to the cashier must not resend the launch
        // event, so it is counted exactly once.
        Run("click PayType/Button", "click BtnCancel");
        Assert.Single(Sent, s => s.Contains("iap_payment_lauch"));
    }

    [Fact]
    public void PayButtonOpensThePasswordPageOrAsksForAChannel()
    {
        StartCashier();
        Run("click PayType/Button");
        // The confirm event carries the selected channel's payType, "5" for the first channel.
        Assert.Contains(Sent, s => s.Contains("iap_payment_cashier_click_confirm") && s.Contains("\"payType\":\"5\""));
        Assert.Contains("PasswordInputShow/Amount: ¥25.00", Screen);
        Assert.Contains("PasswordInputShow/Hint: Alipay(account)", Screen);

        // With every channel masked nothing can be selected, so Pay shows the select-a-method
        // dialog, whose button exits with 30000.
        StartCashier(w => { foreach (var channel in w["channels"].AsArray()) channel["displayMask"] = true; });
        Run("click PayType/Button");
        Assert.Contains("MessageDialog/TextContent: Select a payment method first.", Screen);
        Run("click Button");
        Assert.Equal("ACTION_EXIT_PAY 30000", Sent.Last());
    }

    [Fact]
    public void QuitDialogLeavesOrStays()
    {
        StartCashier();
        // Back opens a confirm dialog instead of leaving directly.
        Run("click PayMessage/ButtonBack");
        Assert.Contains("QuitPay/TextContent: The payment is not finished. Leave it?", Screen);
        // Choosing no closes the dialog and keeps the cashier.
        Run("click no");
        Assert.DoesNotContain("QuitPay", Screen);

        // Choosing yes reports the back click and then exits with 30000.
        Run("click PayMessage/ButtonBack", "click yes");
        Assert.Contains(Sent, s => s.Contains("iap_payment_cashier_click_back"));
        Assert.Equal("ACTION_EXIT_PAY 30000", Sent.Last());

        // An empty channel list gives the same exit code.
        StartCashier(w => w["channels"] = new JsonArray());
        Run("click PayMessage/ButtonBack", "click yes");
        Assert.Equal("ACTION_EXIT_PAY 30000", Sent.Last());
    }

    [Fact]
    public void UserAgreementScrollsAndGivesTheSwipeBack()
    {
        StartCashier();
        Run("click ProtocolLink");
        Assert.Contains("Protocol/Bg/TextProtocolTitle: User Agreement", Screen);
        Assert.Contains("1. This cashier lets you pay", Screen);
        // The agreement replaces the cashier content on screen.
        Assert.DoesNotContain("Paying/", Screen);
        var agreement = Get<ScrollView>("UIPopWindow/Protocol/Bg/ScrollView");
        float height = agreement.content.sizeDelta.y;
        // A swipe down while the agreement is open scrolls the agreement to the bottom (0) and
        // leaves its content height unchanged.
        Run("swipe down");
        Assert.Equal(0, agreement.verticalNormalizedPosition);
        Assert.True(height > 0 && agreement.content.sizeDelta.y == height);
        Run("swipe up");
        Assert.Equal(1, agreement.verticalNormalizedPosition);

        // After going back, swipes reach the channel list again, and the agreement keeps its last
        // position of 1.
        Run("click Bg/ButtonBack");
        Assert.Contains("Paying/PayingTfm", Screen);
        Assert.DoesNotContain("Protocol/", Screen);
        Run("swipe down");
        Assert.True(Get<ScrollView>("Paying/PayingTfm/PayType/ScrollView").verticalNormalizedPosition < 1);
        Assert.Equal(1, agreement.verticalNormalizedPosition);
    }

    [Fact]
    public void PrivacyStatementShowsTwoPartsAndScrolls()
    {
        StartCashier();
        Run("click PrivateLink");
        Assert.Contains("Private/Bg/TextPrivacyTitle: About VR Pay and privacy", Screen);
        Assert.Contains("Content/Item0/Text: Privacy Statement", Screen);
        // The privacy page shows a second item; only the existence of its text line is checked,
        // not its content.
        Assert.Contains("Content/Item1/Text: ", Screen);
        Assert.DoesNotContain("Paying/", Screen);
        var statement = Get<ScrollView>("UIPopWindow/Private/Bg/ScrollView");
        Run("swipe down");
        Assert.Equal(0, statement.verticalNormalizedPosition);

        Run("click Bg/ButtonBack");
        Assert.Contains("Paying/PayingTfm", Screen);
        // Once the page is closed, swipes no longer move the statement, so it stays at 0.
        Run("swipe up");
        Assert.Equal(0, statement.verticalNormalizedPosition);
    }

    [Fact]
    public void SwipeScrollsTheChannelList()
    {
        StartCashier();
        var list = Get<ScrollView>("Paying/PayingTfm/PayType/ScrollView");
        Run("swipe down");
        // One swipe down moves the list a third of 0.8 from the top: 1 − 0.2667 ≈ 0.7333, compared
        // to three decimals.
        Assert.Equal(1 - 0.8f / 3, list.verticalNormalizedPosition, 3);
        Run("swipe up");
        // Swiping up returns the list to its top position of 1.
        Assert.Equal(1, list.verticalNormalizedPosition, 3);
    }

    [Fact]
    public void PasswordPageFillsDotsAndCancelsBackToTheCashier()
    {
        StartCashier();
        // Selecting item 1 before Pay makes the password page show that channel's hint and, later,
        // payType 16.
        Run("click PayTypeItem1/ItemBtn", "click PayType/Button");
        string screen = Screen;
        Assert.Contains("PasswordInputShow/Title: Enter payment password", screen);
        Assert.Contains("PasswordInputShow/Account: ******.one@**.com", screen);
        Assert.Contains("PasswordInputShow/Amount: ¥25.00", screen);
        Assert.Contains("PasswordInputShow/Hint: Merchants Bank(Debit 6688)", screen);

        // Cancel returns to the cashier and keeps the chosen channel selected.
        Run("click BtnCancel");
        Assert.Contains("PayTypeItem1/selectBg/selectMark", Screen);
        Assert.Contains(Sent, s => s.Contains("iap_payment_cashier_pwdpay_click_cancel"));

        Run("click PayType/Button");
        // Two digits fill two dots; Del clears only the last one, so dot 1 stays filled.
        Type("12");
        Assert.Contains("Dot_2 [pwd_true]", Screen);
        Run("click Button_Key_Del");
        Assert.Contains("Dot_1 [pwd_true]", Screen);
        Assert.Contains("Dot_2 [pwd_false]", Screen);
        // "1" plus "35790" makes six digits, and the sixth digit sends the payment with the
        // selected channel's payType.
        Type("35790");
        Assert.Contains(Sent, s => s.StartsWith("ACTION_PAY_INTERFACE {\"password\":\"135790\",\"payType\":\"16\""));
    }

    [Fact]
    public void SixthDigitSendsThePaymentAndQueriesItsResult()
    {
        PayWithRightPassword();

        // The default channel's payment carries payType 5 and sequence number 1002.
        int pay = Sent.IndexOf("ACTION_PAY_INTERFACE {\"password\":\"135790\",\"payType\":\"5\",\"sequenceNo\":\"1002\"}");
        Assert.True(pay >= 0);
        // The result query is sent immediately after the payment, with no other action between
        // them.
        Assert.Equal("ACTION_PAY_RESULT_QUERY", Sent[pay + 1]);
    }

    [Fact]
    public void PayResultOpensTheSuccessPageOrTheUnpaidDialog()
    {
        // With a paid result the success page opens.
        PayWithRightPassword(PaidForTests);
        Assert.Contains("PaySuccess/TextPayHint: Payment successful", Screen);

        // Without a result override the query reports unpaid, so the dialog opens and analytics
        // tags the password page with that tip.
        PayWithRightPassword();
        Assert.Contains("MessageDialog/TextContent: The payment was not completed.", Screen);
        Assert.Contains(Sent, s => s.Contains("\"pageId\":\"iap_payment_cashier_pwdpay\"") && s.Contains("\"errorTip\":\"The payment was not completed.\""));
    }

    [Fact]
    public void SuccessPageReportsTheResultOrShowsNoNetwork()
    {
        PayWithRightPassword(PaidForTests);
        Assert.Contains("PaySuccess/TextAmount: ¥25.00", Screen);
        Assert.Contains("PaySuccess/ConfirmBtn/Text: OK", Screen);

        // OK reports the result to the wallet and logs the click together with the order's request
        // id.
        Run("click ConfirmBtn");
        Assert.Contains("ACTION_REPORT_RESULT", Sent);
        Assert.Contains(Sent, s => s.Contains("iap_payment_cashier_result_click_know") && s.Contains("\"requestId\":\"REQ-20261218-0001\""));

        // With the network off, OK shows the no-network text instead.
        Run("network off", "click ConfirmBtn");
        Assert.Contains("NoNetwork/Text: No network connection.", Screen);
    }

    [Fact]
    public void MessageDialogKeepsChineseWordsTogetherAndFitsItsContent()
    {
        // Turning off both VR signing and bank card leaves no usable method; with zh_cn the text
        // uses non-breaking spaces around VR.
        Start(w => { w["language"] = "zh_cn-CN"; w["cashier"]["isVRSign"] = "false"; w["cashier"]["isBindBankCard"] = "false"; });
        Run("wait 0.1");
        Assert.Equal("没有可用于\u00A0VR\u00A0支付的支付方式。", Get<Text>("MessageDialog/TextContent").text);
        Assert.Contains("MessageDialog/TextTitle: 提示", Screen);
        Assert.Contains("MessageDialog/Button/Text: 确定", Screen);
        // The dialog resizes to its text, so this content must give a height of 14 + 154 = 168.
        Assert.Equal(14 + 154, ((RectTransform)headset.canvas.Find("MessageDialog")).sizeDelta.y);

        Start(w => { w["cashier"]["isVRSign"] = "false"; w["cashier"]["isBindBankCard"] = "false"; });
        Run("wait 0.1");
        // The same case in English uses ordinary spaces.
        Assert.Equal("No payment method is available for VR payments.", Get<Text>("MessageDialog/TextContent").text);
        Run("click Button");
        Assert.Equal("ACTION_EXIT_PAY -1", Sent.Last());
    }

    [Fact]
    public void NoNetworkPageReportsAndExits30005()
    {
        Start();
        // Losing the network shows the no-network page and reports it to analytics.
        Run("network off");

        Assert.Contains("NoNetwork/Text: No network connection. Check your network and try again.", Screen);
        Assert.Contains(Sent, s => s.Contains("\"errorTip\":\"network is unavailable\""));
        Run("click BackBtn");
        // Back from that page exits with 30005 and closes the headset session.
        Assert.Equal("ACTION_EXIT_PAY 30005", Sent.Last());
        Assert.True(headset.exited);
    }

    [Fact]
    public void QuitHandsTheExitCodeToTheWallet()
    {
        StartCashier();
        // Whatever code is passed to Quit is sent unchanged as the exit code.
        StoneBridge.Instance.Quit("30001");

        Assert.Equal("ACTION_EXIT_PAY 30001", Sent.Last());
        Assert.True(headset.exited);
    }

    [Fact]
    public void AnalyticsSendEveryFieldWithUnsetOnesEmpty()
    {
        StartCashier();
        Run("click PayType/Button");

        // Each analytics payload lists all five fields in a fixed order; fields not yet known,
        // such as the request id before the cashier data arrives, are sent as empty strings.
        Assert.Contains("ACTION_REPORT_BI {\"eventId\":\"iap_payment_lauch\",\"pageId\":\"iap_payment_cashier\",\"payType\":\"\",\"requestId\":\"\",\"errorTip\":\"\"}", Sent);
        Assert.Contains("ACTION_REPORT_BI {\"eventId\":\"iap_payment_cashier_click_confirm\",\"pageId\":\"iap_payment_cashier\",\"payType\":\"5\",\"requestId\":\"REQ-20261218-0001\",\"errorTip\":\"\"}", Sent);
    }

    [Fact]
    public void ButtonsTintOnHoverAndSoundOnClick()
    {
        Start(w => w["rooted"] = true);
        Run("wait 0.1");
        // Source 0 plays the hover sound and source 1 plays the click sound.
        var sources = GameObject.Find("StoneCommon").GetComponents<AudioSource>();
        var cancel = Get<ButtonEx>("Root/ImageSeparate/ButtonCancel");

        // Hover tints the background, colours the text and sets its size to 15.
        cancel.OnPointerEnter(null);
        Assert.Equal(new Color(0, 0, 0, 0.1f), cancel.Image.color);
        Assert.Equal(new Color(0, 0.42f, 0.87f, 1f), cancel.Text.color);
        Assert.Equal(15, cancel.Text.fontSize);
        Assert.True(sources[0].isPlaying);

        // Submit triggers the button's action but starts no click sound.
        Get<ButtonEx>("Root/ImageSeparate/ButtonContinue").OnSubmit(null);
        Assert.Contains("ACTION_LOGIN_ACCOUNT", Sent);
        Assert.True(sources[0].isPlaying);
        Assert.False(sources[1].isPlaying);

        // A pointer click triggers the action and swaps the hover sound for the click sound.
        cancel.OnPointerClick(null);
        Assert.Equal("ACTION_EXIT_PAY 30000", Sent.Last());
        Assert.False(sources[0].isPlaying);
        Assert.True(sources[1].isPlaying);

        var clip = new AudioClip();
        // PlayAudio assigns the clip to the source with the given index.
        AudioMgr.Inst.PlayAudio(clip, 1);
        Assert.Same(clip, sources[1].clip);
    }

    [Fact]
    public void HomeButtonHeldMovesThePanelAndAShortPressIsADot()
    {
        Start();
        Run("wait 0.5");
        var panel = GameObject.Find("UIPanel").transform;
        var mirror = GameObject.Find("mirror").transform;
        Assert.Equal(0, panel.position.x, 3);

        // Facing yaw 90 with a slight pitch puts the mirror off to the side, which is why panel.x
        // must end up above 4.9.
        HVRLayoutCore.m_CamCtrObj.eulerAngles = new Vector3(355, 90, 0);
        // Holding home for 1.2 seconds moves the panel onto the mirror, matching both position and
        // rotation.
        Run("home 1.2");
        Assert.Equal(mirror.position, panel.position);
        Assert.Equal(mirror.eulerAngles, panel.eulerAngles);
        Assert.True(panel.position.x > 4.9f);

        var log = CaptureLog();
        // A 0.2-second press does not move the panel; it only writes the marker text to the log.
        Run("home 0.2");
        Assert.Contains("打点", log.ToString());
    }

    [Fact]
    public void BatteryIconShowsTheControllerLevel()
    {
        Start();
        headset.controller.batteryLevel = 60;
        Run("wait 0.1");

        var battery = GameObject.Find("Battery").transform;
        // Level 60 activates only the third icon, level2.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => battery.Find("level" + i).gameObject.activeSelf));
    }

    [Fact]
    public void LogsAndErrorsGoToTheNativeLog()
    {
        Start();
        var log = CaptureLog();
        Run("wait 0.1");
        // Plain logs and frame exceptions both reach the native log, each with its own prefix.
        Debug.Log("hello");
        new GameObject("Faulty").AddComponent<Faulty>();
        headset.Frame();

        Assert.Contains("CrashHandler   LogType: Log condition: hello", log.ToString());
        Assert.Contains("HandlerException    InvalidOperationException: broken", log.ToString());
    }

    [Fact]
    public void EditorTestPageOpensEachPage()
    {
        // Outside Android nothing is sent to the wallet at all.
        Start(android: false);
        Run("wait 0.1");
        Assert.Empty(Sent);

        // Space opens the test page, whose buttons open each page directly.
        Run("key space");
        Assert.Contains("UITest/Password/Text: Password", Screen);
        Run("click Password");
        Assert.IsType<UIPassWord>(UIPage.CurrentPage);
        Assert.Contains("Password/PasswordPanel/Button_Key_0/Text: 0", Screen);
    }

    [Fact]
    public void PermissionRequestChecksRootOrExits()
    {
        Start();
        // After permission is granted, the root check runs once more, so it is sent twice in
        // total.
        RequestPermission.GetInstance().StartRequestPermission();
        Run("wait 0.1");
        Assert.Equal("ACTION_REQUEST_PERMISSION android.permission.WRITE_EXTERNAL_STORAGE#", Sent[0]);
        Assert.Equal(2, Sent.Count(s => s == "ACTION_CHECK_DEVICE_ROOT"));

        // A refused permission exits with 30000.
        Start(w => w["refusedPermissions"] = new JsonArray("android.permission.WRITE_EXTERNAL_STORAGE"));
        RequestPermission.GetInstance().StartRequestPermission();
        Run("wait 0.1");
        Assert.Contains("ACTION_EXIT_PAY 30000", Sent);
        Assert.True(headset.exited);

        // A failed permission request also exits.
        Start(w => w["failing"]["ACTION_REQUEST_PERMISSION"] = "busy");
        RequestPermission.GetInstance().StartRequestPermission();
        Run("wait 0.1");
        Assert.Contains("ACTION_EXIT_PAY 30000", Sent);
    }

    [Fact]
    public void ServiceAreaCheckStartsGrsOnlyInTheArea()
    {
        StartCashier();
        // Clearing Sent isolates the actions caused by this call alone.
        Sent.Clear();
        MatchServiceLand.GetInstance().CheckServiceLand();
        Run("wait 0.1");
        // Inside the area, GRS follows straight after the area check.
        Assert.Equal(new[] { "ACTION_MATCH_SERVICE_LAND", "ACTION_GRS" }, Sent.Take(2));

        Start(w => w["inServiceArea"] = false);
        Run("wait 0.1");
        Sent.Clear();
        MatchServiceLand.GetInstance().CheckServiceLand();
        Run("wait 0.1");
        // Outside the area, only the area check is sent.
        Assert.Equal(new[] { "ACTION_MATCH_SERVICE_LAND" }, Sent);
    }

    [Fact]
    public void PayResultPresenterShowsSuccessOrTheUnpaidDialog()
    {
        StartCashier();
        // Started directly, the query reports unpaid by default.
        QueryPayResult.GetInstance().StartQueryPayResult();
        Run("wait 0.1");
        Assert.Contains("MessageDialog/TextContent: The payment was not completed.", Screen);

        StartCashier();
        // Setting the wallet's pay result before querying makes the presenter open the success
        // page.
        Wallet.payResultForTests = PaidForTests;
        QueryPayResult.GetInstance().StartQueryPayResult();
        Run("wait 0.1");
        Assert.IsType<UIPaySuccess>(UIPage.CurrentPage);
    }

    [Fact]
    public void TimerWaitsItsDelayThenCountsToItsDuration()
    {
        Start();
        // One step before the mission is added, so its clock starts from the next step.
        EngineHost.Step(0.25f);
        var counted = new System.Collections.Generic.List<float>();
        object done = null;
        // The mission has a duration of 1 s, data "data", a delay of 0.5 s and id 7; the last
        // callback receives the counted time.
        TimerMgr.AddMission(new TimerMission(1f, o => done = o, "data", 0.5f, false, false, 7, t => counted.Add(t)));

        for (int i = 0; i < 5; i++)
        {
            EngineHost.Step(0.25f);
        }
        // Five steps make 1.25 s, still short of the 0.5 s delay plus 1 s duration.
        Assert.Null(done);
        EngineHost.Step(0.25f);

        // The sixth step reaches 1.5 s and fires with the data; counting ran only after the delay,
        // in 0.25 s steps up to 1.
        Assert.Equal("data", done);
        Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1f }, counted);
    }

    [Fact]
    public void EventsReachTheirRegisteredCallbacks()
    {
        var received = new System.Collections.Generic.List<object>();
        Action<object> callback = o => received.Add(o);
        EventPool.Register(501, callback);
        EventPool.DispatchEvent(501, "first");
        // Once deregistered, the callback misses the second dispatch.
        EventPool.Deregister(501, callback);
        EventPool.DispatchEvent(501, "second");

        Assert.Equal(new object[] { "first" }, received);
    }

    [Fact]
    public void RefCounterCallsOnNoRefAtZero()
    {
        var counted = new Counted();
        counted.Retain();
        counted.Retain();
        // Two retains and one release leave the count at 1, so OnNoRef has not run yet.
        counted.Release();
        Assert.Equal(0, counted.noRefCalls);
        counted.Release();

        // The second release reaches zero and calls OnNoRef exactly once.
        Assert.Equal(1, counted.noRefCalls);
    }
}
