// Stand-in for the app store's billing, which IAPManager buys through: no store is reached here, so
// every purchase is answered unpaid. Only a test's own call sets answerPaid.
using System;

namespace Billing
{
    public static class Store
    {
        public static bool answerPaid;

        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            UnityEngine.Debug.Log("Billing: " + productId + (answerPaid ? " paid" : " not paid"));
            onResult(productId, answerPaid);
        }
    }
}
