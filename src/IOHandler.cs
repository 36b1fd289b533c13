/*
 * Saves app state to PlayerPrefs as one JSON string under "DATA" and loads it back.
 * IOHandler.getData puts together the app counters, the level data, the sound and music flags and
 * the last score sent; setData spreads them back in the same order. The first ProgressClass call
 * loads once. Saving loads first if nothing was loaded, so stored values are read in before being
 * written over.
 */
using UnityEngine;

public class APP_VARIABLES{

	public static bool LOADED;

	public static int APPLICATION_EXECUTIONS;

	public static int APPLICATIONEXECUTIONS{
		get{ return APPLICATION_EXECUTIONS; }
		set{ APPLICATION_EXECUTIONS = value; }
	}

	public static long APPLICATION_TOTAL_RUN_TIME;

	public static long APPLICATION_FIRST_RUN;

	public static string lastRoom;

	public static bool addAnExecution = true;

	public static JSONObject getData(){

		// The execution count goes up only on the first getData call of a run, because of this
		// static flag.
		if(addAnExecution){
			addAnExecution = false;
			APPLICATION_EXECUTIONS ++;
			Debug.Log("APPLICATION_EXECUTIONS: " + APPLICATION_EXECUTIONS);
		}

		JSONObject OBJ = new JSONObject(JSONObject.Type.OBJECT);

		OBJ.AddField("APPLICATION_EXECUTIONS", APPLICATION_EXECUTIONS);
		// The long values are written as strings and read back with long.Parse in setData.
		OBJ.AddField("APPLICATION_TOTAL_RUN_TIME", getAppTotalRun() + "");
		OBJ.AddField("APPLICATION_FIRST_RUN", getAppFirstRun() + "");

		return OBJ;
	}

	public static void setData(JSONObject o){
		
		APPLICATION_EXECUTIONS = o.GetFieldi("APPLICATION_EXECUTIONS");
		APPLICATION_TOTAL_RUN_TIME = long.Parse(o.GetField("APPLICATION_TOTAL_RUN_TIME").str);
		APPLICATION_FIRST_RUN = long.Parse(o.GetField("APPLICATION_FIRST_RUN").str);

		LOADED = true;
	}

	public static long getAppFirstRun(){

		if(APPLICATION_FIRST_RUN == 0){
			// Set to the current time in ticks (100 ns units) the first time it reads 0.
			APPLICATION_FIRST_RUN = System.DateTime.Now.Ticks;
		}

		return APPLICATION_FIRST_RUN;
	}

	public static long getAppTotalRun(){
		// Time elapsed since the first run, worked out again on each call. For example, a start of
		// T and a now of T+10,000,000 ticks gives one second.
		APPLICATION_TOTAL_RUN_TIME = System.DateTime.Now.Ticks - getAppFirstRun();

		return APPLICATION_TOTAL_RUN_TIME;
	}

}

public class DEV_VARIABLES{

	public static bool DEBUG = true;

}

public class IOHandler {
	
	private static bool _prefsWereLoaded = false;
	public static bool reloadRequired = true;

	public static void ProgressClass(){

		if(reloadRequired){
			LoadPreferences();
		}

	}
	
	public static void LoadPreferences(){
		
		// Cleared before loading, so loading happens once unless reloadRequired is set again.
		reloadRequired = false;

		if(PlayerPrefs.HasKey("DATA")){
			setData(new JSONObject(PlayerPrefs.GetString("DATA")));
		}

		_prefsWereLoaded = true;
		
	}
	
	public static void SaveCurrentPreferences(){

		if(!_prefsWereLoaded){
			LoadPreferences();
		}

		PlayerPrefs.SetString("DATA", getData().ToString());

		PlayerPrefs.Save();
	}

	public static JSONObject getData(){

		JSONObject o = new JSONObject(JSONObject.Type.OBJECT);

		o.AddField("APP-DATA", APP_VARIABLES.getData());
		o.AddField("LEVEL-DATA", LevelHandler.getHandler().getData());
		o.AddField("SoundOn", MonoSingletonPersistent<PlayerProperties>.GetInstance().SoundOn+"");
		o.AddField("MusicOn", MonoSingletonPersistent<PlayerProperties>.GetInstance().MusicOn+"");

		o.AddField("LastGCScore", GCScore._lastSentAmount);

		return o;
	}
	
	public static void setData(JSONObject o){

		APP_VARIABLES.setData(o.GetField("APP-DATA"));
		LevelHandler.getHandler().setData(o.GetField("LEVEL-DATA"));
		// The flags are stored as bool text, "True" or "False", so only "True" turns a flag on.
		MonoSingletonPersistent<PlayerProperties>.GetInstance().SoundOn = o.GetField("SoundOn").str=="True";
		MonoSingletonPersistent<PlayerProperties>.GetInstance().MusicOn = o.GetField("MusicOn").str=="True";

		GCScore._lastSentAmount = o.GetFieldi("LastGCScore");
	}
	
}
