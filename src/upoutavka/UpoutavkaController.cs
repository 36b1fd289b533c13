/*
 * Shows a countdown label that ticks down each physics step. When it reaches zero, or early when
 * ads are off for the current website, it activates holdOnObject and destroys itself. A click
 * opens a URL from NetworkConfig, but only if the URL uses http or https.
 */
using UnityEngine;

namespace upoutavka
{
public class UpoutavkaController : MonoBehaviour {
	
	// components
	public UpoutavkaSprite sprite;
	
	public tk2dTextMesh _timerLabel;
	public GameObject holdOnObject;
		
    // variables
    public float timeToDisplace = 8f;

	void Awake()
	{
    	holdOnObject.SetActive(false);
	}
	
    void FixedUpdate ()
	{
		if(!WebBuildConfig.displayAdsOnCurrentWebsite)
		{
			// With ads off, it passes once website data has arrived or when fewer than 5 s remain.
			if(WebBuildConfig._netIgnoreWebsDataRecieved || timeToDisplace < 5f)
			{
				Pass();
			}
		
		}
		
		if(WebBuildConfig._netIgnoreWebsDataRecieved && WebBuildConfig.displayAdsOnCurrentWebsite)
		{
			sprite.renderer.enabled = true;
			_timerLabel.renderer.enabled = true;
		}
		
    	timeToDisplace -= Time.fixedDeltaTime;
    	
    	// The label is rebuilt only when the whole-second value changes; the cast truncates, so
    	// 7.9 shows 7.
    	if(_timerLabel != null && !_timerLabel.text.Equals(""+(int)timeToDisplace))
    	{
    		_timerLabel.text = ""+(int)timeToDisplace;
    		_timerLabel.ForceBuild();
    	}
    	
    	// Fires once the time drops below 1, since (int)0.9 is 0.
    	if((int)timeToDisplace <= 0)
    	{
    		Pass();
    	}
    }
    
	void Pass()
	{
		Debug.Log("Upoutavka is passing...");
		holdOnObject.SetActive(true);
    	Destroy(gameObject);
	}
	
	public void OnClickOnAd()
	{
		string _adsPreUploadUrl = MonoSingletonPersistent<NetworkConfig>.GetInstance().GetValue("ads_preupload_url");
		
		if(_adsPreUploadUrl != null && IsWebLink(_adsPreUploadUrl))
		{
   		 	Application.OpenURL(_adsPreUploadUrl);
		}
	}
	
	static bool IsWebLink(string url)
	{
		System.Uri uri;
		// Trims the string and requires an absolute URI, so relative paths and other schemes such
		// as ftp are rejected.
		if(!System.Uri.TryCreate(url.Trim(), System.UriKind.Absolute, out uri)) return false;
		return uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps;
	}
}
}
