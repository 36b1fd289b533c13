using UnityEngine;

public class ZoomerScript : MonoBehaviour {

	/// <summary>
	/// Leaves the zoomed-in room view.
	/// </summary>
	public static void ResetZoomOn () {
		RoomSelectObject.zoomedIn = false;
		LevelMap.opened = false;
	}
}
