/*
 * Serializable payment request holding the password, the chosen pay type and the sequence number.
 */
using System;
using UnityEngine;

namespace VRPayScripts.Common
{
    [Serializable]
    public class PayDataToAndroid
    {
        public string password;
        public string payType;
        public string sequenceNo;
    }
}
