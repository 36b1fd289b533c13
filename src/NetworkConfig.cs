/*
 * Fetches a plain-text key/value configuration from a web endpoint and keeps the parsed pairs in
 * memory for GetValue. Awake starts the first download, and Update repeats it every updateTime
 * seconds through a coroutine. Each response is read line by line, and matching pairs are written
 * into a shared dictionary. Until the first download completes, every lookup returns null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetworkConfig : MonoSingletonPersistent<NetworkConfig>
{
	public string appID;
	
	float _updateTimer = 0.0f;
	public float updateTime = 3600;
	
	Dictionary<string,string> _configData = new Dictionary<string, string>();
	
	public string lastUrl = "not requested yet";
	
	/// <summary>
	/// Rebuilt on every read from appID and the system language, e.g. appID "x" gives
	/// "...cfg.php?app=x&amp;lang=English&amp;buildType=editor"; buildType is always "editor".
	/// </summary>
	public string URL
	{
		get{
			string url_tmp = "http://apps.example/app/cfg.php";			
			url_tmp += "?app=" + appID;
			
			url_tmp += "&lang=" + Application.systemLanguage;

			url_tmp += "&buildType=" + "editor";
			
			return url_tmp;
		}
	}
	
	protected override void Awake()
	{		
		DownloadData();
		this.lastUrl = this.URL;
	}
	
	protected virtual void Update()
	{
		// Counts up to updateTime (3600 s by default), then downloads once and restarts from zero.
		if(_updateTimer < updateTime  ) _updateTimer += Time.deltaTime;
		else
		{				
			DownloadData();
			_updateTimer = 0;
		}
		
	}
	
	void DownloadData()
	{
		// With no appID nothing is requested, so the dictionary stays empty.
		if(appID == null || appID == string.Empty)
		{
			Debug.Log ("NetworkConfig: Error, undefined ApplicationID, please create an prefab of type ( NetworkConfig ) in resources folder.");		
			return;
		}
		
		StartCoroutine(Download ());
	}
	
	IEnumerator Download()
	{
		WWW www = new WWW(URL);
		
		yield return www;
		
		if(www != null)
		{
			if(www.error != null)
			{
				Debug.Log("NetworkConfig: Error, cannot download config from URL: " + URL + "\nError: " + www.error);
			}
			else
			{
	         	// A line is kept only if it is exactly "name":"value" with no spaces or inner
	         	// quotes; an empty value fails because each group needs at least one character.
	         	System.Text.RegularExpressions.Regex parser = new System.Text.RegularExpressions.Regex("^\"(?<name>[^\"]+)\":\"(?<value>[^\"]+)\"$");
	 
		        using (System.IO.StringReader reader = new System.IO.StringReader(www.text))
		        {
		        string currentLine;
		        while ((currentLine = reader.ReadLine()) != null)
		        {
		            System.Text.RegularExpressions.Match parsed = parser.Match(currentLine);
		            if (parsed.Success)
		            {
		                string name = parsed.Groups["name"].Value;
		                string value = parsed.Groups["value"].Value;

		                // Later lines and later downloads overwrite a key; keys missing from a
		                // newer response keep their old value.
		                _configData[name] = value;
		            }
		        }
		        }

 			}
		}
	}
		
	public string GetValue(string _key)
	{
		if(!_configData.ContainsKey(_key)) return null;

		return _configData[_key];
	}
}
