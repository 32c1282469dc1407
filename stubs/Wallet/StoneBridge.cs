/*
 * Stand-in for the Android wallet app's bridge, the Java class com.galvorio.pay.vrpay.stone.StoneBridge.
 * The wallet is a sign-in and billing service, so it is not rebuilt: this plain stand-in answers each
 * command from a wallet data file (Wallet/wallet.json) and a strings table in English and Chinese
 * (Wallet/strings.json), prints the commands it is sent and keeps them. As a billing stand-in it
 * answers every pay result query with "not paid".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using com.unity3d.player;
using UnityEngine;

namespace com.galvorio.pay.vrpay.stone
{
    public class StoneBridge
    {
        private static StoneBridge instance;

        /// <summary>The wallet data file; set it before the first command.</summary>
        public static string walletFile = Path.Combine(AppContext.BaseDirectory, "Wallet", "wallet.json");
        /// <summary>Each command received, as "action params".</summary>
        public static readonly List<string> sent = new List<string>();
        /// <summary>Only tests set this: the pay result message to answer in place of "not paid".</summary>
        public static string payResultForTests;

        private readonly JsonNode wallet = JsonNode.Parse(File.ReadAllText(walletFile));
        private readonly JsonNode strings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Wallet", "strings.json")));
        private int wrongTries;

        public static StoneBridge getInstance()
        {
            if (instance == null)
            {
                instance = new StoneBridge();
            }
            return instance;
        }

        /// <summary>Forgets the wallet read and what was sent, as a newly started wallet app.</summary>
        public static void restart()
        {
            instance = null;
            sent.Clear();
            payResultForTests = null;
        }

        public void startCommand(string gameObjectName, string methodName, string actionUri, string paramsFromUnity)
        {
            Receive(actionUri + " " + paramsFromUnity);
            string code = "0", message = string.Empty, extra = string.Empty;
            JsonNode failing = wallet["failing"][actionUri];
            if (failing != null)
            {
                code = "-1";
                message = (string)failing;
            }
            else if (actionUri == "ACTION_CHECK_DEVICE_ROOT")
            {
                message = Flag("rooted");
                extra = (string)wallet["language"];
            }
            else if (actionUri == "ACTION_REQUEST_PERMISSION")
            {
                var refused = wallet["refusedPermissions"].AsArray().Select(p => (string)p).ToList();
                message = string.Join("#", paramsFromUnity.Split('#', StringSplitOptions.RemoveEmptyEntries).Select(p => refused.Contains(p) ? "-1" : "0"));
            }
            else if (actionUri == "ACTION_LOGIN_ACCOUNT" || actionUri == "ACTION_MATCH_SERVICE_LAND")
            {
                message = Flag("inServiceArea");
            }
            else if (actionUri == "ACTION_GET_CASHIER_COUNTER_DATA")
            {
                var payInfo = wallet["cashier"].DeepClone().AsObject();
                payInfo["payMsg"] = wallet["order"].ToJsonString();
                payInfo["payTypeList"] = new JsonObject { ["payChannelList"] = wallet["channels"].DeepClone() }.ToJsonString();
                message = payInfo.ToJsonString();
            }
            else if (actionUri == "ACTION_PAY_INTERFACE")
            {
                message = Pay((string)JsonNode.Parse(paramsFromUnity)["password"]);
            }
            else if (actionUri == "ACTION_PAY_RESULT_QUERY")
            {
                message = payResultForTests ?? EventCode(false, "900800", "The payment was not completed.");
            }

            if (methodName != null)
            {
                UnityPlayer.UnitySendMessage(gameObjectName, methodName, JsonSerializer.Serialize(new { responseCode = code, message, extra }));
            }
        }

        public string startCommandSync(string actionUri, string paramsFromUnity)
        {
            return startCommandSync(actionUri, paramsFromUnity, null);
        }

        /// <summary>
        /// ACTION_RESOURCE_LOADER gives the string for a key in the wallet's language, with the second
        /// key's string in place of %1$s; ACTION_EXIT_PAY closes the cashier with its exit code.
        /// </summary>
        public string startCommandSync(string actionUri, string paramsFromUnity1, string paramsFromUnity2)
        {
            if (actionUri == "ACTION_EXIT_PAY")
            {
                Receive(actionUri + " " + paramsFromUnity1);
                Application.Quit();
                return string.Empty;
            }
            if (actionUri != "ACTION_RESOURCE_LOADER")
            {
                return string.Empty;
            }
            string text = Text(paramsFromUnity1);
            return paramsFromUnity2 == null ? text : text.Replace("%1$s", Text(paramsFromUnity2));
        }

        private void Receive(string command)
        {
            command = command.Trim();
            sent.Add(command);
            Console.WriteLine("wallet <- " + command);
        }

        private string Flag(string name)
        {
            return (bool)wallet[name] ? "true" : "false";
        }

        private string Text(string key)
        {
            string table = ((string)wallet["language"]).StartsWith("zh") ? "zh" : "en";
            return (string)strings[table][key] ?? string.Empty;
        }

        /// <summary>Once the allowed wrong tries are used up, the password stays locked.</summary>
        private string Pay(string password)
        {
            int allowed = (int)wallet["wrongTriesAllowed"];
            if (wrongTries < allowed && password == (string)wallet["password"])
            {
                return EventCode(true, "0", string.Empty);
            }
            if (wrongTries < allowed)
            {
                wrongTries++;
            }
            return wrongTries < allowed ? EventCode(false, "900232", "wrong password") : EventCode(false, "900231", "password locked");
        }

        private static string EventCode(bool eventFlag, string returnCode, string returnDesc)
        {
            return JsonSerializer.Serialize(new { eventFlag, returnCode, returnDesc });
        }
    }
}
