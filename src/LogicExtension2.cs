/*
 * Writes modValue into modName once every reqName entry holds its matching reqValue. With onePass
 * it does this once, then disables itself.
 */
using UnityEngine;

public class LogicExtension2 : MonoBehaviour {
	public int[] reqValue;
	public string[] reqName;
	public int modValue;
	public string modName;
	public bool onePass = true;
	LevelHandler levelHandler;
	// Use this for initialization
	void Start () {
		levelHandler = LevelHandler.getHandler();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// reqName must be at least as long as reqValue. An empty reqValue fires on the first step.
		for (int i = 0; i < reqValue.Length; i++)
			if (LevelHandler.getHandler().getLevelData(reqName[i]) != reqValue[i])
				return;
		LevelHandler.getHandler().appendData(modName, modValue);
		Debug.Log("modName = "+modName+", modValue = "+modValue);
		if (onePass)
			enabled = false;
	}
}
