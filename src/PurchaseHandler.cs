/*
 * Locks rooms and levels behind one in-app purchase and shows alerts for its outcomes. The InApp
 * property creates the purchase manager on first use and wires its callbacks. Each callback clears
 * the fade layer that ForceToBuyTheApp dimmed. Without the full version, only fixed ids are open.
 */
using UnityEngine;

public class PurchaseHandler : MonoSingletonPersistent<PurchaseHandler>
{

		public const string _purchaseId = "buy_more_levels_woch";

		private InAppPurchaseManager _inApp;

		public InAppPurchaseManager InApp {
				// Callbacks are attached once, when the manager is first fetched. Start reads this
				// property so they are set before any purchase.
				get {
						if (_inApp == null) {
								_inApp = MonoSingletonPersistent<InAppPurchaseManager>.GetInstance ();
								_inApp.OnPurchaseCanceled = OnPurchaseCancel;
								_inApp.OnPurchaseSuccessfull = OnPurchaseSuccess;
								_inApp.OnPurchaseRestored = OnRestore;
						}	
						return _inApp;
				}
		}

		

		private void Start ()
		{

				InApp.HasProPurchased ();
		}

		public bool HasFullVersion {
				get {
						return InApp.HasProPurchased();
				}
		}

		public bool canOpenRoom (int _roomId)
		{
				if (HasFullVersion) {
						return true;
				}

				if (_roomId == 3 || _roomId == 6 || _roomId == 8) {
						return true;
				}

				return false;

		}

		public bool canOpenLevel (int _levelId)
		{
				if (HasFullVersion) {
						return true;
				}

				if (_levelId == 0 || _levelId == 36 || _levelId == 37) {
						return true;
				}

				// Without the purchase these levels are free: 0, 36, 37, 11–15, 26–30 and 38–42.
				// For example, 13 opens and 16 does not.
				if ((_levelId >= 11 && _levelId <= 15) || (_levelId >= 26 && _levelId <= 30) || (_levelId >= 38 && _levelId <= 42)) {
						return true;
				}

				return false;
		}

		public void OnPurchaseSuccess (string _msg)
		{
				MonoSingletonPersistent<NativeAlert>.GetInstance ().Show ("Purchase successfull", string.Empty, "OK");
				FadeOut ();
		}

		public  void OnPurchaseCancel (string _msg)
		{
				MonoSingletonPersistent<NativeAlert>.GetInstance ().Show ("Purchase Failed", "An error occured while handling your purchase. Please try again later.", "OK");
				FadeOut ();
		}

		public  void OnRestore (string _msg)
		{
				MonoSingletonPersistent<NativeAlert>.GetInstance ().Show ("Restore successfull", "Your purchase was successfully restored.", "OK");
				FadeOut ();
		}

		public void ForceToBuyTheApp ()
		{

				// Returns early while a purchase runs, so repeated taps start no second purchase.
				if (InApp.purchaseStarted) {
						return;
				}

						Debug.Log ("Tryng to purchase the app.");
						InApp.PurchaseProduct (_purchaseId);
						
				
				CameraUtils.FadeLayer.GetLastestInstance ().TargetAlpha = 0.6f;
		}

		private void FadeOut ()
		{
				CameraUtils.FadeLayer.GetLastestInstance ().TargetAlpha = 0.0f;
		}


		public void RestorePurchase ()
		{
				Debug.Log ("Tryng to restore the purchase.");
				InApp.RestorePurchase (_purchaseId);
		}



}
