/*
 * Every 33 physics steps, checks whether all four nails are marked 1 in level data while
 * waterState is still 0. If so, it sets waterState to 1 and deactivates its own object.
 */
using UnityEngine;

public class WaterController : MonoBehaviour {
    private int _updateTimer;
    private LevelHandler _levelHandler = LevelHandler.getHandler();
	// Use this for initialization
	void Start () {
	
	}
	
    void FixedUpdate() {
        _updateTimer--;
		if(_updateTimer<=0)
	    {
            _updateTimer = 33;
            int waterState = _levelHandler.getLevelData("waterState");
            if (waterState == 0 && _levelHandler.getLevelData("nail0s") == 1 && 
                _levelHandler.getLevelData("nail1s") == 1 && _levelHandler.getLevelData("nail2s") == 1 && 
                _levelHandler.getLevelData("nail3s") == 1)
            {
                _levelHandler.appendData("waterState", 1);
                gameObject.SetActive(false);   
            }
        }
	}
}
