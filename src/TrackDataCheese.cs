/*
 * Holds one level attempt's click count, restarts, time spent and completion flag, set once in the
 * constructor. Serialize writes them as a JSON object for tracking.
 */
using UnityEngine;

public class TrackDataCheese : TrackInfoBase {

	private int _levelID;
	private int _clickAmount;
	private int _levelRestarts;
	private int _levelTimeSpent;
	private bool _levelCompleted;

	public TrackDataCheese(int _levelID, int _clickAmount, int _levelRestarts, int _levelTimeSpent, bool _levelCompleted){
	
		this._levelID = _levelID;
		this._clickAmount = _clickAmount;
		this._levelRestarts = _levelRestarts;
		this._levelTimeSpent = _levelTimeSpent;
		this._levelCompleted = _levelCompleted;

	}

	public override JSONObject Serialize(){
	
		JSONObject o = new JSONObject(JSONObject.Type.OBJECT);

		o.AddField("levelID", _levelID);
		o.AddField("clicks", _clickAmount);
		o.AddField("levelRestarts",_levelRestarts);
		o.AddField("levelTimeSpent", _levelTimeSpent);
		// The flag is written as 1 for completed and 0 otherwise.
		o.AddField("levelCompleted", (_levelCompleted ? 1:0));

		return o;

	}
	

}
