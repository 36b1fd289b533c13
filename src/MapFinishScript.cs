/*
 * Each frame until it succeeds, checks that all six region flags in the level handler equal 1,
 * then appends mapCompleteState 1; appended keeps it from appending again.
 */
using UnityEngine;


public class MapFinishScript : MonoBehaviour {
    bool appended;

    private LevelHandler _lh;

	// Use this for initialization
	void Start () {
        _lh = LevelHandler.getHandler();
	}
	
	// Update is called once per frame
	void Update () {
        if (appended == false)
	    if (_lh.getLevelData("eu_in") == 1 &&
            _lh.getLevelData("na_in") == 1 &&
            _lh.getLevelData("sa_in") == 1 &&
            _lh.getLevelData("asia_in") == 1 &&
            _lh.getLevelData("africa_in") == 1 &&
            _lh.getLevelData("australia_in") == 1)
            {
                _lh.appendData("mapCompleteState", 1);
                appended = true;
            }
	}
}
