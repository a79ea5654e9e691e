// The game's analytics: hands each event to GameAnalytics.
using GameAnalyticsSDK;

public class GAManager : SingeltonBase<GAManager> {

	/// <summary>
	/// Each method forwards its arguments unchanged to the matching GameAnalytics call.
	/// </summary>
	public void LogDesignEvent (string eventName) {
		GameAnalytics.NewDesignEvent (eventName);
	}

	public void LogProgressionEvent (GAProgressionStatus status, string progression01, string progression02, string progression03, int score) {
		GameAnalytics.NewProgressionEvent (status, progression01, progression02, progression03, score);
	}

	// amount is in cents of Constants.INAPP_CURRENCY.
	public void LogBusinessEvent (int amount, string itemType, string itemId, string receipt, string signature) {
		// Every business event is tagged with the cart type "Store"; receipt and signature pass
		// through exactly as given.
		GameAnalytics.NewBusinessEvent (Constants.INAPP_CURRENCY, amount, itemType, itemId, "Store", receipt, signature);
	}

	public void LogErrorEvent (string message) {
		GameAnalytics.NewErrorEvent (message);
	}
}
