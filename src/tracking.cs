/*
 * Static tracker setup and event calls whose bodies are empty, so calls do nothing.
 */
using UnityEngine;

public class Tracking {

	public Tracking() {
	}

	public static void InitTracker( string _id, string _flurryID ) {
	}

	public static void TrackEvent( string _category, string _action, string _label, int _value ) {
	}
}
