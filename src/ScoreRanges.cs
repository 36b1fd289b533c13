/*
 * Looks up per-level medal score thresholds, loaded in Awake from "External Data/score_ranges".
 * Awake must run before any lookup. A level name gives an array whose first entry is the silver
 * start and second the bronze start. Numeric ids are turned into names first.
 */
using UnityEngine;

public class ScoreRanges : MonoSingletonPersistent<ScoreRanges> {

	private FileDataStructure _fileDataStructure;

	public void Awake(){
		_fileDataStructure = new FileDataStructure("External Data/score_ranges");
	}

	public int GetSilverStart(int _levelId){
		return GetSilverStart(GetLevelName(_levelId));
	}
	public int GetBronzeStart(int _levelId){
		return GetBronzeStart(GetLevelName(_levelId));
	}

	public int GetSilverStart(string _levelName){
		return _fileDataStructure.GetData(_levelName)[0];
	}

	public int GetBronzeStart(string _levelName){
		return _fileDataStructure.GetData(_levelName)[1];
	}

	string GetLevelName(int _levelId){

		string _prefix = "K";
		int _index = 1;

		// K
		if(_levelId >= 1 && _levelId <= 5){
			_prefix = "K";
			_index = _levelId;
		}

		if(_levelId >= 6 && _levelId <= 10){
			_prefix = "G";
			_index = _levelId - 5;
		}

		if(_levelId >= 11 && _levelId <= 15){
			_prefix = "Z";
			_index = _levelId - 10;
		}

		if(_levelId >= 16 && _levelId <= 20){
			_prefix = "B";
			_index = _levelId - 15;
		}

		if(_levelId >= 21 && _levelId <= 25){
			_prefix = "D";
			_index = _levelId - 20;
		}

		if(_levelId >= 26 && _levelId <= 30){
			_prefix = "P";
			_index = _levelId - 25;
		}

		if(_levelId >= 31 && _levelId <= 35){
			_prefix = "O";
			_index = _levelId - 30;
		}
		
		return _prefix + _index;

	}


}
