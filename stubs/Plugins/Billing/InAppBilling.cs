// Stand-in for the store's billing service: it always answers unpaid; tests alone may replace `store`.
using System;

namespace Billing
{
    public interface IBillingStore
    {
        bool Buy(string productId, out string purchaseData, out string signature);
        string[] OwnedProducts();
    }

    public static class InAppBilling
    {
        public static IBillingStore store = new UnpaidStore();

        // Answers (productId, paid, purchaseData, signature).
        public static void PurchaseProduct(string productId, Action<string, bool, string, string> onResult)
        {
            string purchaseData, signature;
            bool paid = store.Buy(productId, out purchaseData, out signature);
            onResult(productId, paid, purchaseData, signature);
        }

        // Answers once per owned product (id, true); with none, once (null, false).
        public static void RestoreTransactions(Action<string, bool> onResult)
        {
            string[] owned = store.OwnedProducts();
            if (owned.Length == 0) onResult(null, false);
            foreach (string id in owned) onResult(id, true);
        }

        class UnpaidStore : IBillingStore
        {
            public bool Buy(string productId, out string purchaseData, out string signature)
            {
                purchaseData = null;
                signature = null;
                return false;
            }

            public string[] OwnedProducts()
            {
                return new string[0];
            }
        }
    }
}
