/*
 * Tests that the listed cashier pages and pop-ups load under both resource and asset-bundle
 * loading, and that the agreement and privacy pop-ups show text in the chosen language.
 * OpenEveryPage calls App.Init and then loads each page, showing pop-ups through UIPaying. The
 * first test runs it before and after the cashier starts and checks the captured log.
 */
using LightCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Every page opens from its view with the nodes its code looks up.</summary>
public class ViewTests : CashierTest
{
    private void OpenEveryPage()
    {
        foreach (var runType in new[] { RunType.ResourceLoad, RunType.AssetBundleLoad })
        {
            // App.Init runs again on each pass, so the pages load once from resources and once
            // from asset bundles.
            App.Init((RectTransform)headset.canvas, runType);
            UIPage.LoadPage<UIRoot>();
            UIPage.LoadPage<UIMessageDialog>().SetContent("message", "-1");
            UIPage.LoadPage<UILoading>();
            UIPage.LoadPage<UINetWork>();
            UIPage.LoadPage<UIPassWord>();
            UIPage.LoadPage<UIPaySuccess>();
            UIPage.LoadPage<UITest>();
            var paying = UIPage.LoadPage<UIPaying>();
            paying.ShowPopWindow<UIProtocol>();
            paying.ShowPopWindow<UIPrivate>();
            paying.ShowPopWindow<UIQuitPay>();
            // QuitPay is shown last, so finding its node confirms the pop-up was added to the
            // headset canvas.
            Assert.NotNull(headset.canvas.Find("UIPopWindow/QuitPay"));
        }
    }

    [Fact]
    public void EveryPageOpensWithTheNodesItsCodeLooksUp()
    {
        Start(android: false);
        Run("wait 0.1");
        OpenEveryPage();

        StartCashier();
        // Capture starts after the first pass, so only the second pass, run with the cashier
        // started, is checked.
        var log = CaptureLog();
        OpenEveryPage();
        Assert.DoesNotContain("is not exist", log.ToString());
        Assert.DoesNotContain("model is null", log.ToString());
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void AgreementAndPrivacyShowTheLanguagesText()
    {
        StartCashier();
        // Each entry holds a language code, then the expected first lines of the agreement text
        // and the privacy text.
        foreach (var language in new[] { new[] { "zh_cn-CN", "用户协议", "隐私声明" }, new[] { "en_us-US", "User Agreement", "Privacy Statement" } })
        {
            DataCenter.language = language[0];
            var paying = UIPage.LoadPage<UIPaying>();
            paying.ShowPopWindow<UIProtocol>();
            paying.ShowPopWindow<UIPrivate>();

            // Appending the newline makes the check match the whole first line, not just its
            // opening characters.
            Assert.StartsWith(language[1] + "\n", Get<Text>("UIPopWindow/Protocol/Bg/ScrollView/Content/Item0/Text").text);
            Assert.StartsWith(language[2] + "\n", Get<Text>("UIPopWindow/Private/Bg/ScrollView/Content/Item0/Text").text);
        }
    }
}
