using UnityEngine;

public class HideAdsWhenActive : MonoBehaviour {

	public GameObject _object;

	private AdMob.AdController _adController;

	// Use this for initialization
	void Start () {
		_adController = AdMob.AdController.GetInstance ();
	}
	
	// Update is called once per frame
	void Update () {
		// Counts as hidden when any parent is inactive.
		if (_object.activeInHierarchy) {
			// Assigns only on a change, so the controller isn't written every frame.
			if (_adController.AllAdsVisible) {
				_adController.AllAdsVisible = false;
			}
		} else if (!_adController.AllAdsVisible) {
			_adController.AllAdsVisible = true;
		}
	}
}
