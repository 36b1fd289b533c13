using UnityEngine;

/// <summary>
/// The in-game buttons: next level once the level is complete, restart, and back to the map.
/// </summary>
public class InGameButtonsController : MonoBehaviour {

	public static bool canGoToNextLevel = false;

	public void NextLevel () {
		if (canGoToNextLevel) {
			LevelHandler.getHandler ().loadLevel (LevelHandler.GetLevelId (LevelHandler.GetNextLevel (LevelHandler.getHandler ().currentLevel)), 0);
		}
	}

	public void Restart () {
		LevelHandler.getHandler ().loadLevel (LevelHandler.getHandler ().currentLevel, 0);
	}

	public void BackToMap () {
		LevelHandler.getHandler ().loadLevel (0, 0);
	}
}
