// The in-app store: buys and restores through the billing service and hands each answer to GameManager.
using Billing;

public class StoreManager : SingeltonBase<StoreManager> {

	// No wait spinner is shown, so none is handed on.
	public void PurchasePackage (string productId) {
		InAppBilling.PurchaseProduct (productId, (id, paid, purchaseData, signature) =>
			GameManager.Instance.PurchaseProductResult (id, paid, purchaseData, signature, null));
	}

	public void RestoreCompletedTransactions () {
		InAppBilling.RestoreTransactions ((id, owned) =>
			GameManager.Instance.PurchaseProductResult (id, owned, null, null, null, true));
	}
}
