using UnityEngine;

/// <summary>
/// A level button of the map. Clicking it loads levelId once that level is unlocked;
/// LevelHandler.loadLevel applies the purchase gate.
/// </summary>
public class LevelMap : MonoBehaviour {

	/// <summary>
	/// The open room of the map, -1 while none is open.
	/// </summary>
	public static int roomPtr = -1;
	public static bool opened = false;

	public int levelId;

	public void OnClick () {
		if (LevelHandler.getHandler ().isLevelUnlocked (levelId)) {
			LevelHandler.getHandler ().loadLevel (levelId, 0);
		}
	}
}
