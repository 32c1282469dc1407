/*
 * Serializable event result whose string fields default to the literal text null.
 */
using System;
using UnityEngine;

namespace VRPayScripts.Common
{
    [Serializable]
    public class EventCode
    {
        public bool eventFlag = false;
        public string returnCode = "null";
        public string returnDesc = "null";
        public string reservedInfo = "null";
    }
}
