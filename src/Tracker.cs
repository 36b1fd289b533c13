/*
 * Queues TrackInfoBase events and uploads them in batches as JSON carried in a GET query string.
 * Update drives a timer, and once updatePeriod has passed with events waiting, SendData starts the
 * CheckConnection coroutine; TrackEventWithNetwork triggers the same upload right away. The
 * coroutine first requests the host as a connectivity probe, then sends a payload of device
 * details, the max level and the queued events. It removes the events from the queue only after
 * the server accepts them.
 */
using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tracker : MonoSingletonPersistent<Tracker> {

	const string _host = "http://apps.example/app/saveStats.php";
	
	public string appID = "applicationID";
	public string salt = "SALT_PLACEHOLDER";
	
	public float updatePeriod = 60f;
	
	string _deviceID = null;
	
	List <TrackInfoBase> _queue = new List<TrackInfoBase>();
	
	float _timer = 0f;
	
	WWW _www;
	
	protected override void Awake ( )
	{
		base.Awake();
		
		// Read once; sent raw as userhash and, salted and hashed, as datahash.
		_deviceID = SystemInfo.deviceUniqueIdentifier;
	}
	
	void Update () 
	{	
		
		TimedUpdate();
	}
	
	void TimedUpdate()
	{
		_timer += Time.deltaTime;
		// The timer keeps growing while the queue is empty, so after an idle spell the first
		// queued event is sent on the next frame.
		if(_timer > updatePeriod && _queue.Count > 0) {
			Debug.Log ("Tracker: TimedUpdate!");
			SendData();
			_timer = 0f;
		}	
	}
	
		
	bool _sending = false;
	
	IEnumerator CheckConnection()
	{
		// One upload at a time; each asks the server anew, so a connection that comes back is seen.
		if(_queue.Count > 0 && !_sending) {
			_sending = true;
			_www = new WWW(_host);
			yield return _www;
			
			if(_www != null) {
				// On a failed probe the queue is left untouched and is retried on the next
				// trigger.
				if(_www.error != null) {
					Debug.Log("Tracker: Connection not available, falling back to local store...");
				}
				else
				{	
					Debug.Log ("Tracker: Sending tracker data...");
					JSONObject payload = new JSONObject(JSONObject.Type.OBJECT);
					payload.AddField ("app", appID);
					payload.AddField ("datahash", MD5(_deviceID + salt)) ;
					payload.AddField ("userhash", _deviceID);
					payload.AddField ("os", SystemInfo.operatingSystem);
					payload.AddField ("version", BuildHandler.AppVersion);
					payload.AddField ("lang", Application.systemLanguage.ToString());
					payload.AddField ("devicetype",SystemInfo.deviceModel.ToString());
					payload.AddField ("maxlevel",  _maxLevel);
					
					
					
					JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
					
					// Every queued entry is serialized under its index; they leave the queue once
					// the server has them.
					int id = 0;				
					foreach(TrackInfoBase track in _queue) {
						// Keys run "0", "1", ..., so afterwards id equals the number of entries
						// sent.
						data.AddField ((id++).ToString(), track.Serialize ());
					}
					
					if(data != null) {
						payload.AddField("levels", data);
						
						string url = _host + "?data=" + WWW.EscapeURL(payload.print ());
						
						WWW trackerRequest = new WWW(url);
						
						Debug.Log (url);
						
						yield return trackerRequest;
						
						Debug.Log ("_trackerRequest: " + trackerRequest.text);
						
						if(trackerRequest.error == null) {
							// Removes only the first id entries, so events queued while the
							// request was in flight stay for the next upload.
							_queue.RemoveRange(0, id);
							Debug.Log ("Tracker: Tracker data sent...");
						}else {
							Debug.Log ("Tracker: Connection to server failed!");
						}
					}
					
				}
			}
			// Reached after both success and failure, so a later call can start a new upload.
			_sending = false;
		}
	}
	
	string MD5(string strToEncrypt)
	{
		// Lowercase hex of the MD5 of the UTF-8 bytes: BitConverter yields "AB-CD-...", and the
		// hyphens are then stripped.
		return System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(strToEncrypt))).Replace("-", "").ToLower();
	}
	
	public void SendData()
	{
		StartCoroutine(CheckConnection());
	}
	
	int _maxLevel = 0;
	public void SetMaxLevel(int _level) {
		_maxLevel = _level;
	}
	
	int _id = 0;
	public void TrackEvent(TrackInfoBase _trackData) {		
		_queue.Add (_trackData);
		_id ++;
	}
	
	/// <summary>
	/// If an upload is already running, the extra send does nothing and the event waits for the
	/// timer.
	/// </summary>
	public void TrackEventWithNetwork(TrackInfoBase _trackData) {		
		_queue.Add (_trackData);
		_id ++;
		SendData();
	}
}
