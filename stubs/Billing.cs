// Stand-in for the app store's billing, which is not on this machine. Every purchase answers
// unpaid. Only a test's own call (paid, internal to this library and its tests) makes it pay; then
// it sends the success message to the purchase_succeeded object, as the store's plug-in would.
using UnityEngine;

public static class Billing {

	internal static bool paid;

	/// <summary>Products: coins1 to coins4 and remove_ads.</summary>
	public static void Purchase (string product) {
		if (!paid) {
			Debug.Log("Billing: " + product + " not paid");
			return;
		}
		GameObject receiver = GameObject.Find("purchase_succeeded");
		if (receiver != null) {
			receiver.SendMessage(product == "remove_ads" ? "ads_purchased_CB" : product + "PurchaseSuccessCb");
		}
	}
}
