// Stand-in for the app store behind UnityEngine.Purchasing: it answers every purchase unpaid.
// Only a test's own call to AnswerPaid may make it answer paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public static class Store
    {
        static bool paid;
        public static readonly List<string> asked = new List<string>();

        /// <summary>For tests only.</summary>
        public static void AnswerPaid(bool answer) { paid = answer; }

        public static void InitiatePurchase(string productId, Action<string> onPurchased, Action<string, PurchaseFailureReason> onFailed)
        {
            asked.Add(productId);
            if (paid) onPurchased(productId);
            else onFailed(productId, PurchaseFailureReason.PaymentDeclined);
        }

        internal static void Reset()
        {
            paid = false;
            asked.Clear();
        }
    }
}
