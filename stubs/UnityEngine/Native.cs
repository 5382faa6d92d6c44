// Stand-in for FY.Native, the game's bridge to the phone (push token, version, store, 1758 and PP
// SDKs). Here the device is the host: there is no push service, and billing always answers unpaid
// (no purchase is ever reported back).
using System.Collections;
using UnityEngine;

namespace FY
{
    public static class Native
    {
        /// <summary>
        /// The host has no push service, so no token is sent to the callback.
        /// </summary>
        public static IEnumerator GetNotifyToken(MonoBehaviour obj, string pCallback)
        {
            yield break;
        }

        public static string GetVersionName()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
            return assembly == null ? string.Empty : assembly.GetName().Version.ToString();
        }

        public static void Openurl(string pUrl, string pObjName, int nType)
        {
        }

        /// <summary>
        /// No purchase is owned, so the inventory callback is not called.
        /// </summary>
        public static void RequestProduct(string pObjName, string pCallback)
        {
        }

        /// <summary>
        /// The purchase is never paid, so the callback is not called.
        /// </summary>
        public static void AskToBuy(string pSku, string pObjName, string pCallback)
        {
        }

        public static void Request1758Billing(string pAccountID, string pGameID)
        {
        }

        public static void AskToConfirm(string[] pTokens)
        {
        }
    }
}
