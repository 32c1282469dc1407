using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Wallet = com.galvorio.pay.vrpay.stone.StoneBridge;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the cashier on the example's headset with the wallet stand-in, as a new process would.</summary>
public abstract class CashierTest : IDisposable
{
    protected Headset headset;
    private readonly TextWriter stderr = Console.Error;
    private StringWriter log;

    protected CashierTest()
    {
        // Singletons that keep state for the life of the process.
        typeof(AudioMgr).GetField("inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(VRPayScripts.Pay.QueryPayInfo).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        DataCenter.language = MultiLanguage.Chinese_Simple;
    }

    /// <summary>Builds the scene with the default wallet, changed as given; no frame runs yet.</summary>
    protected Headset Start(Action<JsonNode> changeWallet = null, bool android = true)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Wallet", "wallet.json");
        if (changeWallet != null)
        {
            var wallet = JsonNode.Parse(File.ReadAllText(file));
            changeWallet(wallet);
            file = Path.GetTempFileName();
            File.WriteAllText(file, wallet.ToJsonString());
        }
        headset = new Headset(android, file);
        return headset;
    }

    /// <summary>Starts and runs up to the cashier page.</summary>
    protected Headset StartCashier(Action<JsonNode> changeWallet = null)
    {
        Start(changeWallet);
        Run("wait 0.1");
        return headset;
    }

    /// <summary>Opens the password page for the selected channel and types the wallet's password.</summary>
    protected void PayWithRightPassword(string payResult = null)
    {
        StartCashier();
        Wallet.payResultForTests = payResult;
        Run("click PayType/Button");
        Type("135790");
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            headset.Run(command);
        }
    }

    protected void Type(string digits)
    {
        foreach (var digit in digits)
        {
            headset.Run("click Button_Key_" + digit);
        }
    }

    protected string Screen
    {
        get { return headset.Screen(); }
    }

    protected List<string> Sent
    {
        get { return Wallet.sent; }
    }

    protected T Get<T>(string path)
    {
        return headset.canvas.Find(path).GetComponent<T>();
    }

    /// <summary>From now on the native log is kept here.</summary>
    protected StringWriter CaptureLog()
    {
        log = new StringWriter();
        Console.SetError(log);
        return log;
    }

    public void Dispose()
    {
        Console.SetError(stderr);
        EngineHost.Reset();
    }
}
