// Stand-in for the in-app billing plugin. It answers unpaid: nothing is bought, and a purchase or
// restore request is answered through OnPurchaseCanceled on a later frame.
using System;
using UnityEngine;

public class InAppPurchaseManager : MonoSingletonPersistent<InAppPurchaseManager>
{
	public Action<string> OnPurchaseCanceled;
	public Action<string> OnPurchaseSuccessfull;
	public Action<string> OnPurchaseRestored;

	public bool purchaseStarted;

	string _id;
	bool _answer;

	public bool HasProPurchased ()
	{
		return false;
	}

	public void PurchaseProduct (string id)
	{
		_id = id;
		purchaseStarted = true;
	}

	public void RestorePurchase (string id)
	{
		PurchaseProduct (id);
	}

	void Update ()
	{
		if (!purchaseStarted) return;
		// The first Update after a request only arms the answer, so it always comes on a later frame.
		if (_answer) {
			purchaseStarted = _answer = false;
			Debug.Log ("InAppPurchaseManager: " + _id + " canceled");
			if (OnPurchaseCanceled != null) OnPurchaseCanceled (_id);
		} else _answer = true;
	}
}
