// Stand-in for the Google Analytics (Measurement Protocol) plugin base: it keeps the tracking id
// and sends nothing.
using UnityEngine;

public class GoogleAnalytics<T> : MonoSingletonPersistent<T> where T : GoogleAnalytics<T>
{
	public string trackingID;

	protected override void Awake ()
	{
		base.Awake ();
		trackingID = GetGoogleAnalyticsID ();
	}

	public virtual string GetGoogleAnalyticsID ()
	{
		return trackingID;
	}
}
