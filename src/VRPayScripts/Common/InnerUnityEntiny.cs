/*
 * Serializable native reply whose responseCode is compared against SUCCESS or ERROR, plus message,
 * extra and action.
 */
using System;
using UnityEngine;

namespace VRPayScripts.Common
{
    [Serializable]
    public class InnerUnityEntiny
    {
        public const string SUCCESS = "0";
        public const string ERROR = "-1";

        public string responseCode;
        public string message;
        public string extra;
        public string action;
    }
}
