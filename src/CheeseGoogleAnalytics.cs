using UnityEngine;

public class CheeseGoogleAnalytics : GoogleAnalytics<CheeseGoogleAnalytics> {

	/// <summary>
	/// Returns the Measurement Protocol tracking ID used for this game's events.
	/// </summary>
	public override string GetGoogleAnalyticsID()
	{
		// Google Analytics - Unity Campaign Measurement Protocol v1.0 IDentifier
		return "UA-XXXXXXXX-X";
	}
	
}
