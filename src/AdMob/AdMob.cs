/*
 * Tracks banner ads and lets them be shown, hidden, moved and removed as a group. Each Ad
 * registers itself with the persistent AdController singleton when it is built. If
 * AdController.adSenseEnabled is false, the new ad is hidden and dropped instead. AdController
 * owns the shared list, which Ad.Destroy edits directly. Changing AllAdsVisible pushes the value
 * to every ad's Visible setter, which in turn calls Show or Hide.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AdMob {
    public class Ad {

        const string _classpath = "com.galdalin.android.google.admob.AdMob";

        public Vector3 position {get; set;}
        public Vector3 size {get; set;}
        /// <summary>
        /// Built fresh from position and size on each read. For example, position (1,2,0) and size
        /// (3,4,0) give min (1,2,0) and max (4,6,0).
        /// </summary>
        public Bounds bounds{
        	get{ 
				Bounds b;
				b= new Bounds();
				b.SetMinMax(position, position + size);
				return b;
        	}
        }
        
        private bool _visible = true;
        public bool Visible{
            get{ return _visible; }
            // Show or Hide runs on every assignment, even when the value does not change.
            set{ _visible = value; if( _visible ){Show();} else{Hide();} }
        }
        
        public Ad(int _bType){
        	Setup(_bType, 0, 0);
        }
        public Ad(int _bType, float x, float y){
        	Setup(_bType, x, y);
        }

        private void Setup(int _bType, float _x, float _y){

			// With ads disabled, the new ad is hidden and never registered.
			if (AdController.adSenseEnabled) {
				Show();
			} else {
				Hide();
				Destroy();
				return;
			}

            
            MonoSingletonPersistent<AdController>.GetInstance().AddAd(this);
        }
        
        public void Show(){

        	if (AdController.adSenseEnabled) {

			} else {
				Hide();
			}
        }
        
        public void Translate(float x, float y){
			if (!AdController.adSenseEnabled) {
				return;
			}

            // x and y are viewport coordinates, with (0,0) at the bottom-left and (1,1) at the
            // top-right of the main camera. The result is a world point, and Camera.main must
            // exist.
            position = Camera.main.ViewportToWorldPoint(new Vector3(x, y));
        }
        
        public void Resize(float x, float y){

		}

        public void Hide(){
            
        }
        
        /// <summary>
        /// Only takes the ad out of the controller's list. The Contains check makes a second call
        /// do nothing.
        /// </summary>
        public void Destroy(){

            List<Ad> _adList = MonoSingletonPersistent<AdController>.GetInstance().AdList;
            if(_adList.Contains(this)){
                _adList.Remove(this);
            }
        }

    }

    public class AdController : MonoSingletonPersistent<AdController>{
        
        public string iPadAdmobID = "ca-app-pub-0000000000000000/0000000000";
        public string iPhoneAdMobID = "ca-app-pub-0000000000000000/0000000000";

        private List<Ad> _adList = new List<Ad>();
        public List<Ad> AdList { get{ return _adList; } }
        
        private bool _allAdsVisible = true;
        public bool AllAdsVisible{
            // Computed from the ads, not from _allAdsVisible. An empty list gives true.
            get{
                foreach( Ad _ad in _adList ){
                    if(!_ad.Visible){ return false; }
                }
                return true;
            }
            set{
                _allAdsVisible = value;
                _adList.ForEach( (Ad _ad) => { _ad.Visible = _allAdsVisible; });
            }
        }
        
		public static bool adSenseEnabled = true;

		/// <summary>
		/// Turns pixels into inches through the screen dpi. For example, 2048 px at 264 dpi is
		/// about 7.8 inches, which is over 6, so the result is true. Each read logs both sizes.
		/// </summary>
		public static bool isTabletSize{
			get{
				float width = Screen.width / Screen.dpi;
				float height = Screen.height / Screen.dpi;

				Debug.Log("Width in inches: " + width);
				Debug.Log("Height in inches: " + height);
				return width > 6 || height > 6;
			}
		}

        protected override void Awake(){
            
            if(iPadAdmobID == null){ Debug.LogWarning("iPadAdmobID not specified!"); }
            if(iPhoneAdMobID == null){ Debug.LogWarning("iPhoneAdMobID not specified!"); }
            
        }
        
        public void AddAd(Ad _ad){

            if(_ad == null) { return; }
            // A duplicate is not added again, but the log line still runs.
            if (!_adList.Contains(_ad)){ _adList.Add(_ad); }
            Debug.Log("Added new ad: " + _ad);
        }
        
        public void RemoveAllAds(){
            // Runs over a copy because each Destroy removes the ad from _adList, and changing a
            // list while ForEach walks it breaks the walk.
            new List<Ad>(_adList).ForEach( (Ad _ad) => { _ad.Destroy(); });
        }
        
        public Ad GetLastAd(){
            // Returns the ad added most recently, or null when there are none.
            if(_adList.Count > 0){
                return _adList[AdList.Count-1];
            }
            return null;
        }

    }

}
