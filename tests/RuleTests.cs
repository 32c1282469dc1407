/*
 * Tests the rules beneath the features. Each test boots the cashier through CashierTest and steers
 * it either with Run or by sending raw replies to the StoneCommon object through UnitySendMessage.
 * Assertions read the current page, Screen and Sent. Theories cover the order of the cashier-data
 * checks, exit codes after developer sign and account masking. Facts cover malformed replies,
 * payment throttling and lockout, channel ordering, battery buckets, button states, and edge cases
 * of timers, events and reference counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using com.unity3d.player;
using LightCore;
using UnityEngine;
using UnityEngine.UI;
using VRPayScripts.Pay;
using Xunit;

/// <summary>The rules, branches and error paths the features rest on.</summary>
public class RuleTests : CashierTest
{
    /// <summary>
    /// Delivers a JSON reply straight to the named handler on StoneCommon. The short wait lets the
    /// handler finish before assertions run.
    /// </summary>
    private void Reply(string method, string json)
    {
        UnityPlayer.UnitySendMessage("StoneCommon", method, json);
        Run("wait 0.05");
    }

    /// <summary>
    /// The first failing flag decides the dialog. Row one fails everything yet shows only the
    /// password dialog, so the password check comes first; row two hits the no-method case before
    /// the limit check; row four passes all checks and opens the cashier.
    /// </summary>
    [Theory]
    [InlineData("false", "false", "false", "false", "Set a payment password in the wallet first.")]
    [InlineData("true", "false", "false", "true", "No payment method is available for VR payments.")]
    [InlineData("true", "true", "false", "false", "The amount is over your payment limit.")]
    [InlineData("true", "true", "false", "true", null)]
    public void CashierData_ChecksRunInOrder(string isSetPW, string isVRSign, string isBindBankCard, string isLessThanMaxLimit, string dialog)
    {
        Start(w =>
        {
            w["cashier"]["isSetPW"] = isSetPW;
            w["cashier"]["isVRSign"] = isVRSign;
            w["cashier"]["isBindBankCard"] = isBindBankCard;
            w["cashier"]["isLessThanMaxLimit"] = isLessThanMaxLimit;
        });
        Run("wait 0.1");

        if (dialog == null)
        {
            Assert.IsType<UIPaying>(UIPage.CurrentPage);
            return;
        }
        Assert.Contains("MessageDialog/TextContent: " + dialog, Screen);
        Assert.Contains(Sent, s => s.Contains("\"errorTip\":\"" + dialog + "\""));
    }

    [Fact]
    public void CashierData_FailureShowsPayFailedAPayTypeListThatIsNotJsonOpensNothingAndAnEmptyOneNoChannels()
    {
        Start(w => w["failing"]["ACTION_GET_CASHIER_COUNTER_DATA"] = "busy");
        Run("wait 0.1");
        Assert.Contains("MessageDialog/TextContent: Payment failed. Please try again later.", Screen);
        Assert.Contains(Sent, s => s.StartsWith("ACTION_REPORT_BI") && s.Contains("\"errorTip\":\"Payment failed. Please try again later.\""));
        // The current page is kept so later replies can be shown not to replace it.
        var dialog = UIPage.CurrentPage;

        // A pay-type list that is not JSON makes the whole reply open nothing, so the same dialog
        // object stays current.
        Reply("OnGetPayInfoResult", "{\"responseCode\":\"0\",\"message\":\"{\\\"payMsg\\\":\\\"{}\\\",\\\"payTypeList\\\":\\\"not json\\\",\\\"isSetPW\\\":\\\"true\\\"}\"}");
        Assert.Same(dialog, UIPage.CurrentPage);

        // An empty pay-type list still opens the cashier and sends launch, but leaves the stored
        // list null.
        Reply("OnGetPayInfoResult", "{\"responseCode\":\"0\",\"message\":\"{\\\"payMsg\\\":\\\"{}\\\",\\\"payTypeList\\\":\\\"\\\",\\\"isSetPW\\\":\\\"true\\\",\\\"isVRSign\\\":\\\"true\\\",\\\"isLessThanMaxLimit\\\":\\\"true\\\"}\"}");
        Assert.IsType<UIPaying>(UIPage.CurrentPage);
        Assert.Contains(Sent, s => s.Contains("iap_payment_lauch"));
        Assert.Null(QueryPayInfo.GetInstance().getPayTypeList());
    }

    [Fact]
    public void SignIn_FailureShowsTheLoginNoteAndAReplyThatIsNotJsonOpensNothing()
    {
        Start(w => w["failing"]["ACTION_LOGIN_ACCOUNT"] = "denied");
        Run("wait 0.1");
        Assert.Contains("MessageDialog/TextContent: Sign-in failed. Please try again later.", Screen);
        // Failed sign-in stops the chain before GRS, and its dialog exits with -1.
        Assert.DoesNotContain("ACTION_GRS", Sent);
        Run("click Button");
        Assert.Contains("ACTION_EXIT_PAY -1", Sent);

        StartCashier();
        // A sign-in reply that is not JSON leaves the open cashier page untouched.
        Reply("OnAccountLoginResult", "not json");
        Assert.IsType<UIPaying>(UIPage.CurrentPage);
    }

    /// <summary>
    /// Developer-sign message "2" leads to exit code 30001; "3" leads to -1.
    /// </summary>
    [Theory]
    [InlineData("2", "30001")]
    [InlineData("3", "-1")]
    public void DevelopSign_DialogCodeFollowsTheMessage(string message, string code)
    {
        Start(w => w["failing"]["ACTION_DEVELOP_SIGN"] = message);
        Run("wait 0.1", "click Button");

        Assert.Equal("ACTION_EXIT_PAY " + code, Sent.Last());
    }

    /// <summary>
    /// Traced cases: the email local part keeps its last four characters with six stars in front,
    /// and a shorter one is masked completely; the domain name becomes two stars; an 11-digit
    /// number keeps its first 3 and last 2 digits; five digits stay as they are.
    /// </summary>
    [Theory]
    [InlineData("player.one@example.com", "******.one@**.com")]
    [InlineData("abc@example.com", "***@**.com")]
    [InlineData("13812345678", "138******78")]
    [InlineData("12345", "12345")]
    public void PasswordPage_MasksTheAccount(string account, string shown)
    {
        StartCashier(w => w["order"]["accountName"] = account);
        Run("click PayType/Button");

        // Appending a newline makes the masked value match the whole line, not just a prefix of
        // it.
        Assert.Contains("PasswordInputShow/Account: " + shown + Environment.NewLine, Screen);
    }

    [Fact]
    public void PasswordPage_SendsAtMostOnePaymentInThreeSeconds()
    {
        StartCashier();
        Run("click PayType/Button");
        // The wrong password is sent and answered with the wrong-password hint.
        Type("111111");
        Assert.Contains("Hint: <color=#FB0000FF>Wrong payment password. Try again.</color>", Screen);

        Type("135790");
        // That attempt already counts as the one payment in the three-second window, so the right
        // password typed at once sends nothing more.
        Assert.Single(Sent, s => s.StartsWith("ACTION_PAY_INTERFACE"));
        Run("wait 3");
        Type("135790");
        // After three seconds a new attempt is sent again.
        Assert.Equal(2, Sent.Count(s => s.StartsWith("ACTION_PAY_INTERFACE")));
    }

    [Fact]
    public void PasswordPage_LockedPasswordStaysMaskedWhenThePageOpensAgain()
    {
        // Allowing one wrong try makes the first wrong password lock the account.
        StartCashier(w => w["wrongTriesAllowed"] = 1);
        Run("click PayType/Button");
        Type("111111");
        Assert.Contains("Hint: <color=#FB0000FF>The payment password is locked. Try again later.</color>", Screen);
        Assert.Contains("Password/PasswordMask", Screen);

        // Reopening the page keeps the mask and the locked hint, checked here by prefix only.
        Run("click BtnCancel", "click PayType/Button");
        Assert.Contains("Password/PasswordMask", Screen);
        Assert.Contains("Hint: <color=#FB0000FF>The payment password is locked.", Screen);
    }

    [Fact]
    public void PasswordPage_ErrorCodeWithNoStringShowsTheDefaultText()
    {
        StartCashier();
        Run("click PayType/Button");
        // A return code with no matching string falls back to the default error text.
        Reply("OnCallPayInterfaceResult", "{\"responseCode\":\"0\",\"message\":\"{\\\"eventFlag\\\":false,\\\"returnCode\\\":\\\"123456\\\"}\"}");

        Assert.Contains("Hint: <color=#FB0000FF>Payment error. Please try again later.</color>", Screen);
    }

    [Fact]
    public void PayResult_UnpaidCodeWithAStringShowsThatString()
    {
        // The unpaid code's own string is shown instead of the returnDesc text sent with it.
        PayWithRightPassword("{\"eventFlag\":false,\"returnCode\":\"900231\",\"returnDesc\":\"locked\"}");

        Assert.Contains("MessageDialog/TextContent: The payment password is locked. Try again later.", Screen);
    }

    [Fact]
    public void CashierPage_UsableChannelsFirstWithTheirDisplayNames()
    {
        // Unmasks channel 0, masks channel 1, gives channel 2 full-width brackets and adds a
        // fourth channel with an unknown card name.
        StartCashier(w =>
        {
            var channels = w["channels"].AsArray();
            channels[0]["displayMask"] = false;
            channels[1]["displayMask"] = true;
            channels[2]["displayTips"] = "（储蓄卡 6688）";
            channels.Add(new JsonObject { ["sequenceNo"] = "1004", ["displayName"] = "Union", ["displayTips"] = "(Credit 1234)", ["payType"] = "4", ["displayMask"] = false, ["cardName"] = "union", ["cardType"] = "1" });
        });
        string screen = Screen;

        // Usable channels come first and the masked one goes last, still marked as disabled.
        Assert.Contains("PayTypeItem0/payDisplay: H-coin (balance too low)", screen);
        // Full-width brackets in the tips are shown as ASCII parentheses.
        Assert.Contains("PayTypeItem1/payDisplay: Merchants Bank (储蓄卡 6688)", screen);
        Assert.Contains("PayTypeItem2/payDisplay: Union (Credit 1234)", screen);
        // The unknown card gets the default icon.
        Assert.Contains("PayTypeItem2/img_icon [icon_default]", screen);
        Assert.Contains("PayTypeItem3/payDisplay: Alipay (account)", screen);
        Assert.Contains("PayTypeItem3/ImageDisablMask", screen);
        // Only the first usable channel is selected.
        Assert.Contains("PayTypeItem0/selectBg/selectMark", screen);
        Assert.DoesNotContain("PayTypeItem1/selectBg/selectMark", screen);
    }

    [Fact]
    public void CashierPage_LinkHoverRestoresTheFontSize()
    {
        StartCashier();
        foreach (var link in new[] { "ProtocolLink", "PrivateLink" })
        {
            var button = Get<ButtonEx>("Paying/PayingTfm/PayMessage/" + link);
            int fontSize = button.Text.fontSize;
            button.OnPointerEnter(null);
            // Hover enlarges a link's text by 2, and leaving restores the original size.
            Assert.Equal(fontSize + 2, button.Text.fontSize);
            button.OnPointerExit(null);
            Assert.Equal(fontSize, button.Text.fontSize);
        }
    }

    [Fact]
    public void Battery_LevelsAtTheBucketEdgesAndAnUnavailableController()
    {
        Start();
        var battery = GameObject.Find("Battery").transform;
        // Single also asserts that exactly one level icon is active at a time.
        Func<int> shown = () => Enumerable.Range(0, 4).Single(i => battery.Find("level" + i).gameObject.activeSelf);
        // Pairs of level and expected icon: 26 still shows icon 1 while 25 drops to 0, the return
        // to 100 shows icon 3 again, and 0 shows icon 0.
        foreach (var reading in new[] { new[] { 100, 3 }, new[] { 26, 1 }, new[] { 25, 0 }, new[] { 100, 3 }, new[] { 0, 0 } })
        {
            headset.controller.batteryLevel = reading[0];
            headset.Frame();
            Assert.Equal(reading[1], shown());
        }

        // An unavailable controller shows the lowest icon even when its level is 100.
        headset.controller.available = false;
        headset.controller.batteryLevel = 100;
        headset.Frame();
        Assert.Equal(0, shown());
    }

    [Fact]
    public void Button_ForbiddenIgnoresAllAndHoverRestoresItsLook()
    {
        Start(w => w["rooted"] = true);
        Run("wait 0.1");
        var cancel = Get<ButtonEx>("Root/ImageSeparate/ButtonCancel");
        Color image = cancel.Image.color, text = cancel.Text.color;
        int fontSize = cancel.Text.fontSize;

        // A forbidden button ignores hover, click and submit alike: no tint, no exit.
        cancel.isForbide = true;
        cancel.OnPointerEnter(null);
        cancel.OnPointerClick(null);
        cancel.OnSubmit(null);
        Assert.Equal(image, cancel.Image.color);
        Assert.DoesNotContain(Sent, s => s.StartsWith("ACTION_EXIT_PAY"));

        cancel.isForbide = false;
        // Re-enabled, a hover followed by an exit restores image colour, text colour and font
        // size.
        cancel.OnPointerEnter(null);
        cancel.OnPointerExit(null);
        Assert.Equal(image, cancel.Image.color);
        Assert.Equal(text, cancel.Text.color);
        Assert.Equal(fontSize, cancel.Text.fontSize);
    }

    [Fact]
    public void Timers_LoopRestartsAndPauseHoldsTheCount()
    {
        Start();
        EngineHost.Step(0.25f);
        int loops = 0, once = 0;
        // A looping 0.5 s mission over six 0.25 s steps, 1.5 s in total, fires 3 times.
        TimerMgr.AddMission(new TimerMission(0.5f, o => loops++, null, 0f, false, true));
        var paused = new TimerMission(0.5f, o => once++, null);
        // Paused before it is added, so no time is counted while paused.
        paused.isPaused = true;
        TimerMgr.AddMission(paused);

        for (int i = 0; i < 6; i++)
        {
            EngineHost.Step(0.25f);
        }
        Assert.Equal(3, loops);
        Assert.Equal(0, once);

        paused.isPaused = false;
        // After resuming it still needs a full 0.5 s, two steps, before it fires once.
        EngineHost.Step(0.25f);
        Assert.Equal(0, once);
        EngineHost.Step(0.25f);
        Assert.Equal(1, once);
    }

    [Fact]
    public void Timers_DeleteAndReplaceById()
    {
        Start();
        EngineHost.Step(0.25f);
        var fired = new List<string>();
        TimerMgr.AddMission(new TimerMission(0.25f, o => fired.Add("deleted"), null, 1));
        TimerMgr.AddMission(new TimerMission(0.25f, o => fired.Add("replaced"), null, 2));
        // Deleting id 1 and replacing id 2 with id 3 leaves only the replacement to fire.
        TimerMgr.DelteMission(1);
        TimerMgr.ReplaceMission(2, new TimerMission(0.25f, o => fired.Add("replacement"), null, 3));
        EngineHost.Step(0.25f);

        Assert.Equal(new[] { "replacement" }, fired);

        TimerMgr.AddMission(new TimerMission(0.25f, o => fired.Add("deleted by a callback"), null, 4));
        // Mission 5 deletes mission 4 from inside its callback, and mission 4 never fires in
        // either step.
        TimerMgr.AddMission(new TimerMission(0.25f, o => { fired.Add("deleter"); TimerMgr.DelteMission(4); }, null, 5));
        EngineHost.Step(0.25f);
        EngineHost.Step(0.25f);
        Assert.Equal(new[] { "replacement", "deleter" }, fired);
    }

    [Fact]
    public void RefCounterBelowZeroAndEventsAfterDeregistering()
    {
        var counter = new Counted();
        // Releasing below zero calls OnNoRef on each release and lets the count reach −2.
        counter.Release();
        counter.Release();
        Assert.Equal(2, counter.noRefCalls);
        Assert.Equal(-2, counter.RefCount);

        int calls = 0;
        EventPool.Register(502, o => calls++);
        EventPool.Register(502, o => calls++);
        // Deregister without a callback removes every callback on the id.
        EventPool.Deregister(502);
        EventPool.DispatchEvent(502, null);
        Assert.Equal(0, calls);
    }
}
