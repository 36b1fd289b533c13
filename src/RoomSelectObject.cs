using UnityEngine;

/// <summary>
/// A room of the map, numbered in chapter order K = 1 to V = 8. Clicking it opens the room, or
/// asks for the full version when the room is locked.
/// </summary>
public class RoomSelectObject : MonoBehaviour {

	public static bool zoomedIn = false;

	public int roomId;

	public void OnClick () {
		if (PurchaseHandler.GetInstance ().canOpenRoom (roomId)) {
			LevelMap.roomPtr = roomId;
			LevelMap.opened = true;
			zoomedIn = true;
		} else {
			PurchaseHandler.GetInstance ().ForceToBuyTheApp ();
		}
	}
}
