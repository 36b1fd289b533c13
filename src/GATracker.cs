using UnityEngine;

public class GATracker : MonoSingletonPersistent<GATracker> {

	// Change this to your own Google Analytics - Unity Campaign Tracker ID
	public string googleAnalyticsID = "UA-XXXXXXX-YY";
	
	protected override void Awake(){
		// Tracking is initialised once, when this persistent singleton wakes, using the ID field.
		Tracking.InitTracker(googleAnalyticsID, string.Empty);
	}
}
