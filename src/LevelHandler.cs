/*
 * Keeps a table of named integers for each level, holding puzzle state plus completion, star,
 * restart and time statistics. It also saves and restores the statistics as JSON and drives scene
 * changes. Callers reach one shared instance through getHandler, and the default table from
 * getResetLevelData is installed lazily before the first read or write. loadLevel records the time
 * and restarts of the level being left, stores the target and starts a fade to black. progress
 * then counts down reloadDelay and calls reloadLevel, which loads the scene only once the fade
 * reports fully black, and static helpers convert ids to chapter names such as "B2" and walk the
 * fixed play order.
 */
using UnityEngine;

public class LevelHandler {

	/// <summary>
	/// One named slot in a level's row. appendData changes Value in place, so getResetLevelData
	/// builds fresh instances on every call and the reset methods never write into the live rows
	/// through a shared default.
	/// </summary>
	public class LevelData {
		/// <summary>
		/// The only constructor assigns Name, so this default is replaced on every instance built
		/// here.
		/// </summary>
		public string Name = "missing name";
		public int Value;

		public LevelData (string name, int Value)
		{
			this.Name = name;
			this.Value = Value;
		}
	}

	/// <summary>
	/// getData writes VERSION, PATCH and REVISION into every save. setData skips all saved levels
	/// unless all three match exactly, so changing any of them makes older saves load no
	/// statistics.
	/// </summary>
	public int VERSION = 0;
	public int PATCH = 1;
	public int REVISION = 20;

	/// <summary>
	/// This is the build index that reloadLevel loads, and loadLevel sets it. With the starting
	/// values of 0 here, reloadRequest true and reloadDelay 30, the very first progress call
	/// already asks for scene 0 once the fade is black.
	/// </summary>
	public int levelToLoad = 0;
	/// <summary>
	/// getHandler creates this on first use and fills it with the defaults.
	/// </summary>
	private static LevelHandler singleTon;
	/// <summary>
	/// Seconds spent in the current level, counted only while InterfaceHandler reports the UI
	/// controls hidden. It is zeroed on each successful load, and loadLevel adds it to
	/// levelTimeSpent as milliseconds.
	/// </summary>
	private float levelTime = 0f;
	/// <summary>
	/// Countdown reduced by 30 per progress call, and loadLevel sets it from its delay argument. It
	/// is never clamped, so after reaching zero it keeps falling and reloadLevel runs on every
	/// call, doing work only while reloadRequest is set.
	/// </summary>
	private int reloadDelay = 30;
	private bool reloadRequest = true;
	/// <summary>
	/// While this is true, the next progress call, appendData call or string-keyed getLevelData
	/// call first replaces levelData with the defaults.
	/// </summary>
	private bool levelDataResetRequired = true;
	/// <summary>
	/// Rows are indexed by level id, and all 45 start null. After a reset, ids 0, 36, 37, 43 and 44
	/// stay null because getResetLevelData defines no row for them.
	/// </summary>
	private LevelHandler.LevelData[][] levelData = new LevelHandler.LevelData[45][];
	/// <summary>
	/// This stays -1 until reloadLevel loads a scene. Until then, getLevelData(string) returns
	/// -9999 and appendData(string, int) finds no row.
	/// </summary>
	public int currentLevel = -1;

	public LevelHandler ()
	{
		
	}
	
	public void progress() {
		if (!InterfaceHandler.GetInstance ().UIControllsVisible) {
			levelTime += Time.deltaTime;
		}

		if (levelDataResetRequired){
			resetLevelData ();
		}
		
		// For example, a delay of 90 from loadLevel becomes 60, then 30, then 0, so the third call
		// reaches reloadLevel.
		reloadDelay -= 30;
		if (reloadDelay <= 0) {
			reloadLevel();
		}
	}

	/// <summary>
	/// Builds the save object from the three format numbers, DAT_AMOUNT (the row count, 45) and one
	/// object per existing row, named like "LEVEL 12". Each of those objects holds only the four
	/// statistics, so puzzle entries such as cupState are not saved.
	/// </summary>
	public JSONObject getData() {
		JSONObject json = new JSONObject (JSONObject.Type.OBJECT);
		json.AddField ("VERSION", VERSION);
		json.AddField ("PATCH", PATCH);
		json.AddField ("REVISION", REVISION);
		json.AddField ("DAT_AMOUNT", levelData.Length);
		for (int i=0; i<levelData.Length; i++) {
			if (levelData[i]!=null && i != 0){
				JSONObject levelJson = new JSONObject (JSONObject.Type.OBJECT);
				levelJson.AddField ("levelCompletetion", getLevelData (i, "levelCompletetion"));
				levelJson.AddField ("levelStar", getLevelData (i, "levelStar"));
				levelJson.AddField ("levelRestarts", getLevelData (i, "levelRestarts"));
				levelJson.AddField ("levelTimeSpent", getLevelData (i, "levelTimeSpent"));
				json.AddField("LEVEL " + i, levelJson);
			}
		}
		return json;
	}

	/// <summary>
	/// Restores the four statistics for every local row that exists, writing them by name through
	/// appendData. As a side effect it recomputes CustomMouseManager.TotalClickAmount from the
	/// saved completion values.
	/// </summary>
	public void setData(JSONObject o) {
		// This is assigned to CustomMouseManager.TotalClickAmount at the end. When the format
		// check fails it stays 0, and 0 is still assigned.
		int highscore = 0;
		// Any difference in the format numbers or in DAT_AMOUNT skips every level and leaves the
		// current table untouched.
		if (VERSION == o.GetFieldi ("VERSION") && PATCH == o.GetFieldi ("PATCH") && REVISION == o.GetFieldi("REVISION")) {
			int jsonAmountSize = o.GetFieldi("DAT_AMOUNT");
			if (jsonAmountSize == levelData.Length){
				for (int i=0; i<levelData.Length; i++) {
					if (levelData[i]!=null && i != 0){
						// A NullReferenceException while reading one level's entry is swallowed so
						// the remaining levels still load. Fields appended before the throw keep
						// their new values.
						try {
							JSONObject json = o.GetField ("LEVEL " + i);
							// A value of -1, which isLevelUnlocked reads as locked, is left out of
							// the sum. For example, saved values -1, 0, 42 and 17 give 59.
							if (json.GetFieldi("levelCompletetion") != -1){
								highscore += json.GetFieldi("levelCompletetion");
							}
							appendData (i, "levelCompletetion", json.GetFieldi ("levelCompletetion"));
							appendData (i, "levelStar", json.GetFieldi ("levelStar"));
							appendData (i, "levelRestarts", json.GetFieldi ("levelRestarts"));
							appendData (i, "levelTimeSpent", json.GetFieldi ("levelTimeSpent"));
						}catch(System.NullReferenceException){}
					}
				}
			}
		}

		CustomMouseManager.TotalClickAmount = highscore;
	}

	/// <summary>
	/// Replaces the whole table with fresh defaults, wiping every level's puzzle state and
	/// statistics, and clears the lazy-reset flag.
	/// </summary>
	void resetLevelData() {
		levelDataResetRequired = false;
		levelData = getResetLevelData ();
	}

	/// <summary>
	/// Restores one level's puzzle entries to their defaults while keeping its statistics. It walks
	/// the default row in order and returns at the first of the four statistic names, which relies
	/// on every row listing those four after all puzzle entries. For example, level 4 sets
	/// waterState and x back to 0 and stops at levelCompletetion, while rows holding only
	/// statistics change nothing. The level must not be negative, and ids past the table are
	/// ignored.
	/// </summary>
	public void resetLevelData(int level){
		LevelData[][] resetLevelData = getResetLevelData ();

		if (level < resetLevelData.Length) {
			if (resetLevelData [level] != null) {
				foreach (LevelData ld in resetLevelData[level]) {
					if(ld!=null){
						if ( ld.Name.Equals ("levelCompletetion")
						    || ld.Name.Equals ("levelStar")
						    || ld.Name.Equals ("levelRestarts")
						    || ld.Name.Equals ("levelTimeSpent")) {
							return;
						}
						
						appendData (level, ld.Name, ld.Value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Works like resetLevelData(int) but stops only at levelTimeSpent or levelRestarts. Every
	/// default row lists levelCompletetion before levelTimeSpent, so this also returns
	/// levelCompletetion to its default while time, restarts and levelStar are kept. For example,
	/// level 1 resets cupState, doorState, dogDishState and fridgeState to 0 and levelCompletetion
	/// to -1.
	/// </summary>
	public void fullResetLevelData(int level){
		LevelData[][] resetLevelData = getResetLevelData ();
		
		if (level < resetLevelData.Length) {
			if (resetLevelData [level] != null) {
				foreach (LevelData ld in resetLevelData[level]) {
					if(ld!=null){
						if (ld.Name.Equals ("levelRestarts")
						    || ld.Name.Equals ("levelTimeSpent")) {
							return;
						}
						
						appendData (level, ld.Name, ld.Value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a new default table of the same length as levelData on every call, so the reset
	/// methods can read it without touching live data. levelCompletetion defaults to -1 in most
	/// rows but to 0 in rows 2, 6, 13, 17, 24, 26, 33 and 38 to 42, which isLevelUnlocked reads as
	/// open from the start.
	/// </summary>
	LevelData[][] getResetLevelData() {
		LevelData[][] rd = new LevelData[levelData.Length][];
		// Every row ends with the same four statistics, in the order levelCompletetion,
		// levelTimeSpent, levelRestarts, levelStar. The two partial resets depend on that order,
		// and the positional appendData overload depends on each row's full order.
		rd [1] = new LevelData[]{
			new LevelData("cupState", 0),
			new LevelData("doorState", 0),
			new LevelData("dogDishState", 0),
			new LevelData("fridgeState", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
			
		};
		rd [2] = new LevelData[]{
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [3] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [4] = new LevelData[]{
			new LevelData("waterState", 0),
			new LevelData("x", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [5] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [6] = new LevelData[]{
			new LevelData("unlockState", 0),
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [7] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [8] = new LevelData[]{
			new LevelData("plugState", 0),
			new LevelData("sruba0", 0),
			new LevelData("sruba1", 0),
			new LevelData("sruba2", 0),
			new LevelData("sruba3", 0),
			
			new LevelData("coverState", 0),
			new LevelData("wheelS", 0),
			new LevelData("wheelB", 0),
			new LevelData("wheelM", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};

		rd [9] = new LevelData[]{
			new LevelData("coverState", 0),
			new LevelData("pipeWindow", 0),
			new LevelData("pipestate", 0),
			new LevelData("garageState", 0),
			new LevelData("electricity", 0),
			new LevelData("levers", 0),

			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [10] = new LevelData[]{
			new LevelData("fuelState", 0),
			new LevelData("heverState", 0),
			new LevelData("carState", 0),
			new LevelData("gasdoorState", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [11] = new LevelData[]{
			new LevelData("cowState", 0),
			new LevelData("milkBucketState", 0),
			new LevelData("wheelState", 0),
			new LevelData("machineState", 0),
			new LevelData("cheeseProductionState", 0),

			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [12] = new LevelData[]{
			new LevelData("plank0", 0),
			new LevelData("plank0-0", 0),
			new LevelData("plank0-1", 0),
			new LevelData("plank0-2", 0),
			new LevelData("plank0-3", 0),
			new LevelData("plank1", 0),
			new LevelData("plank1-0", 0),
			new LevelData("plank1-1", 0),
			new LevelData("plank1-2", 0),
			new LevelData("plank1-3", 0),
			new LevelData("nail0State", 0),
			new LevelData("nail1State", 0),
			new LevelData("nail2State", 0),
			new LevelData("nail3State", 0),
			new LevelData("nail4State", 0),
			new LevelData("nail5State", 0),
			new LevelData("nail6State", 0),
			new LevelData("nail7State", 0),
			new LevelData("brushState", 0),

			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [13] = new LevelData[]{
			new LevelData("bagState", 0),
			new LevelData("stone", 0),
			new LevelData("seed0", 0),
			new LevelData("seed1", 0),
			new LevelData("flower0", 0),
			new LevelData("flower1", 0),
			new LevelData("waterState", 0),
			
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [14] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [15] = new LevelData[]{
			new LevelData("branchState", 0),
			new LevelData("rodState", 0),
			new LevelData("bubbleState", 0),
			new LevelData("rockState", 0),
			new LevelData("wormState", 0),
			new LevelData("fishState", 0),
			   
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [16] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [17] = new LevelData[]{
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [18] = new LevelData[]{
			new LevelData("flusherState", 0),
			new LevelData("lightState", 0),
            new LevelData("mirrorState", 0),
            new LevelData("paperState", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [19] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [20] = new LevelData[]{
			new LevelData("waterState", 0),

			new LevelData("breakState", 0),


			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [21] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [22] = new LevelData[]{
			new LevelData("eu_in", 0),
			new LevelData("na_in", 0),
			new LevelData("sa_in", 0),
			new LevelData("asia_in", 0),
			new LevelData("australia_in",0),
			new LevelData("africa_in", 0),
			
			new LevelData("lampState", 0),
			new LevelData("bookState", 0),
			new LevelData("drawerState", 0),
			new LevelData("mapCompleteState", 0),
			new LevelData("keyState", 0),
			new LevelData("boxState", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [23] = new LevelData[]{
			new LevelData("leverOn", 0),
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [24] = new LevelData[]{
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [25] = new LevelData[]{
			new LevelData("lock0", 0),
			new LevelData("lock1", 0),
			new LevelData("lock2", 0),
			new LevelData("scopeState", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [26] = new LevelData[]{
			new LevelData("bulb0", 0),
			new LevelData("bulb1", 0),
			new LevelData("hand", 0),
			new LevelData("arm", 0),
			new LevelData("head", 0),
			new LevelData("anthena",0),
			new LevelData("hearth", 0),
			new LevelData("robotState", 0),
			new LevelData("box", 0),
			new LevelData("vitraz", 0),
			
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [27] = new LevelData[]{
			new LevelData("0in", 0),
			new LevelData("1in", 0),
			new LevelData("2in", 0),
			new LevelData("3in", 0),
			new LevelData("4in", 0),
			new LevelData("cheeseState", 0),

			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [28] = new LevelData[]{
			new LevelData("screenSwap", 0),
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [29] = new LevelData[]{
			new LevelData("lock0", 0), 
			new LevelData("lock1",0), 
			new LevelData("lock2", 0), 
			new LevelData("nail0",0), 
			new LevelData("nail1",0), 
			new LevelData("nail2",0), 
			new LevelData("nail3",0),
			new LevelData("flyState", 0),
			new LevelData("plankState", 0),
			new LevelData("shutter", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [30] = new LevelData[]{
			new LevelData("nail0",0),
			new LevelData("nail1",0),
			new LevelData("nail2",0),
			new LevelData("nail3",0),
			new LevelData("nail0s",0),
			new LevelData("nail1s",0),
			new LevelData("nail2s",0),
			new LevelData("nail3s",0),
			new LevelData("plank0",0),
			new LevelData("plank1",0),
			new LevelData("feather", 0),
			new LevelData("flower", 0),
			new LevelData("poison", 0),
			new LevelData("bag", 0),
			new LevelData("cheese", 0),
			new LevelData("waterState", 0),
			new LevelData("screen", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [31] = new LevelData[]{
			new LevelData("clocks", 0),
			new LevelData("clock0", 0),
			new LevelData("clock1", 0),
			new LevelData("clock2",0),
			new LevelData("wall", 0),
			new LevelData("fire", 0),
			new LevelData("cheese", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [32] = new LevelData[]{
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [33] = new LevelData[]{
			new LevelData("zoom", 0),
			new LevelData("pianoState", 0),
			
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [34] = new LevelData[]{
			new LevelData("pawn0", 0),	
			new LevelData("pawn1", 0),
			new LevelData("pawn2", 0),
			new LevelData("pawn3", 0),
			new LevelData("pawn4", 0),
			new LevelData("pawn5", 0),
			new LevelData("drawer", 0),
			new LevelData("pillow", 0),
			new LevelData("screen", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [35] = new LevelData[]{
			new LevelData("light0", 0),
			new LevelData("light1", 0),
			new LevelData("light2", 0),
			new LevelData("light3", 0),
			new LevelData("light4", 0),
			new LevelData("cheese", 0),
			
			new LevelData("levelCompletetion", -1),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		// No rows are built for 36 and 37, so this chapter continues at 38, matching the offset
		// GetLevelId adds for V. Unlike other rows, branch0State and seed0 to seed2 start at 1
		// here.
		rd [38] = new LevelData[]{
			new LevelData("bunnyState", 0),
			new LevelData("bells", 0),
			new LevelData("smileState", 0),
			new LevelData("hatState", 0),
			new LevelData("scarfState", 0),
			new LevelData("carrotState", 0),
			new LevelData("coal0State", 0),
			new LevelData("coal1State", 0),
			new LevelData("coal2State", 0),
			new LevelData("coal3State", 0),
			new LevelData("coal4State", 0),
			new LevelData("coal5State", 0),
			new LevelData("coal6State", 0),
			new LevelData("coalStateTotal", 0),
			new LevelData("branch0State", 1),
			new LevelData("branch1State", 0),
			new LevelData("snowState0", 0),		
			new LevelData("snowState1", 0),
			new LevelData("snowState2", 0),
			new LevelData("snowStateTotal", 0),
			new LevelData("doorState", 0),
			new LevelData("seed0", 1),
			new LevelData("seed1", 1),
			new LevelData("seed2", 1),
			
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		};
		rd [39] = new LevelData[]{
			new LevelData("posP0", 0),	
			new LevelData("posP1", 0),
			new LevelData("posR0", 0),	
			new LevelData("posR1", 0),
			new LevelData("posR2", 0),
			new LevelData("posR3", 0),
			new LevelData("posY0", 0),	
			new LevelData("posY1", 0),
			new LevelData("posS", 0),
			new LevelData("screen", 0),
			new LevelData("magic", 0),
		
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [40] = new LevelData[]{
			new LevelData("screen", 0),
			new LevelData("cheeseGift", 0),
			
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [41] = new LevelData[]{
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		rd [42] = new LevelData[]{
			new LevelData("cheese", 0),
			
			new LevelData("levelCompletetion", 0),
			new LevelData("levelTimeSpent", 0),
			new LevelData("levelRestarts", 0),
			new LevelData("levelStar", 0)
		}; 
		return rd;
	}

	/// <summary>
	/// Writes by position in the row rather than by name, so dataPtr must follow the order in
	/// getResetLevelData. In row 2, for example, index 3 is levelStar. levelPtr must lie within the
	/// table and dataPtr within the row, or an exception is thrown. Only a null row is logged, and
	/// only when DEV_VARIABLES.DEBUG is set.
	/// </summary>
	public void appendData(int levelPtr, int dataPtr, int Value) {
		if (levelDataResetRequired){
			resetLevelData();
		}
		
		bool found = false;
		if (levelData[levelPtr] != null) {
			levelData [levelPtr] [dataPtr].Value = Value;
			found = true;
		}
		if (!found) {
			if (DEV_VARIABLES.DEBUG)
				Debug.LogError ("not found level data[" + levelPtr + "][" + dataPtr + "]");
		}
	}

	/// <summary>
	/// Sets the first slot in the row whose name matches exactly, using case-sensitive Equals.
	/// Unknown names and rows without defaults, such as 36, are logged when DEV_VARIABLES.DEBUG is
	/// set and otherwise ignored. levelPtr must lie within the table.
	/// </summary>
	public void appendData(int levelPtr, string dataName, int Value) {
		if (levelDataResetRequired){
			resetLevelData();
		}
		bool found = false;
		if (levelData[levelPtr] != null) {
			foreach (LevelData lp in levelData[levelPtr]) {
				if (lp.Name.Equals (dataName)) {
					lp.Value = Value;
					found = true;
					break;
				}
			}
		}
		if (!found) {
			if (DEV_VARIABLES.DEBUG)
				Debug.LogError ("not found level data[" + levelPtr + "][" + dataName + "]");
		}
	}

	/// <summary>
	/// Uses the same name lookup for currentLevel and adds a range check. Calls made before any
	/// level has loaded, or while the menu (row 0, no defaults) is current, are therefore only
	/// logged.
	/// </summary>
	public void appendData(string dataName, int Value) {
		if (levelDataResetRequired){
			resetLevelData();
		}
		int levelPtr = currentLevel;
		bool found = false;
		if (levelPtr >= 0 && levelPtr < levelData.Length) {
			if (levelData [levelPtr] != null) {
				foreach (LevelData lp in levelData[levelPtr]) {
					if (lp.Name.Equals (dataName)) {
						lp.Value = Value;
						found = true;
						break;
					}
				}
			}
		}
		if (!found) {
			if (DEV_VARIABLES.DEBUG)
				Debug.LogError ("not found level data[" + levelPtr + "][" + dataName + "]");
		}
	}

	/// <summary>
	/// Reads by position with no lazy reset and no range checks, so it needs the table already set
	/// up. A null row or an index out of range throws.
	/// </summary>
	public int getLevelData(int levelPtr, int dataPtr) {
		return levelData[levelPtr][dataPtr].Value;
	}

	/// <summary>
	/// Returns -9999 when no level has loaded yet. That is distinct from the -1 and -2 sentinels of
	/// the overload it delegates to.
	/// </summary>
	public int getLevelData(string dataName) {
		if (levelDataResetRequired){
			resetLevelData();
		}
		if (currentLevel == -1) {
			return -9999;
		} else {
			return getLevelData(currentLevel, dataName);
		}
	}

	/// <summary>
	/// Returns -1 for ids -1 and 0. It returns -2 when the id has no row, such as 36 or 43, or when
	/// the row has no such name, and otherwise the stored value.
	/// </summary>
	public int getLevelData(int levelPtr, string dataName) {
		if (levelDataResetRequired){
			resetLevelData();
		}
		
		if (levelPtr == -1) {
			return -1;
		}else if (levelPtr == 0) {
			return -1;
		}else {
			bool found = false;

			if (levelPtr < levelData.Length && levelData[levelPtr] != null) {
				foreach (LevelData lp in levelData[levelPtr]) {
					if (lp.Name.Equals (dataName)) {
						return lp.Value;
					}
				}
			}
			if (!found) {
				if (DEV_VARIABLES.DEBUG)
					Debug.LogError ("not found level data[" + levelPtr + "][" + dataName + "]");
			}
			return -2;
		}
	}

	/// <summary>
	/// Does nothing until a load has been requested and the latest fade layer reports fully black,
	/// so the switch happens out of view. The request flag is cleared before the attempt, so a
	/// scene that cannot be loaded is logged once and not retried until loadLevel asks again.
	/// </summary>
	void reloadLevel() {
		if (reloadRequest && CameraUtils.FadeLayer.GetLastestInstance().IsBlackedOut) {
			reloadRequest = false;
			
			InGameButtonsController.canGoToNextLevel = false;
			
			if (Application.CanStreamedLevelBeLoaded (levelToLoad)) {
				Application.LoadLevel (levelToLoad);
				// Setting currentLevel here means the reset below and later name-based appendData
				// calls use the new level's row.
				currentLevel = levelToLoad;
				// Ids 0 and 36 ("Menu" and "End" in GetLevelId) clear the map room selection
				// instead of resetting puzzle entries. Any other level gets its puzzle entries
				// back to defaults while its statistics stay, so re-entering starts the puzzle
				// fresh.
				if ((levelToLoad == 0) || (levelToLoad == 36)) {
					LevelMap.roomPtr = -1;
				} else {
					getHandler ().resetLevelData(getHandler().currentLevel);
				}
				// Per-visit counters are cleared so the new level starts with zero clicks and zero
				// time.
				CustomMouseManager.clickAmount = 0;
				CameraHandler.state = -1;
				GameController.reloadObjects ();
				levelTime = 0;

				RefreshForLevel(levelToLoad);
			} else {
				Debug.Log ("ERROR #1");
			}
		}
	}

	/// <summary>
	/// Removes every ad the AdController holds, but only when its list is not empty.
	/// </summary>
	public void RefreshForLevel(int level){
		if (AdMob.AdController.GetInstance().AdList.Count > 0)
		{
			AdMob.AdController.GetInstance().RemoveAllAds();
		}
	}

	/// <summary>
	/// Requests a switch to levelId, with delay counted down by 30 per progress call. If
	/// PurchaseHandler refuses the level, the purchase prompt is shown instead and no state
	/// changes.
	/// </summary>
	public void loadLevel(int levelId, int delay) {
		if (PurchaseHandler.GetInstance ().canOpenLevel (levelId)) {
			// Ids 0, 36 and 37 have no statistics rows, so nothing is recorded for them. While
			// currentLevel is still -1, the appends find no row and only log. Otherwise, 12.5 s of
			// levelTime adds 12500 to levelTimeSpent, and levelRestarts grows by one on every
			// departure.
			if (currentLevel != 0 && currentLevel != 36 && currentLevel != 37) {
				appendData ("levelTimeSpent", getLevelData ("levelTimeSpent") + ((int)(levelTime * 1000f)));	
				appendData ("levelRestarts", getLevelData ("levelRestarts") + 1);	
				
				// The analytics event marked false is sent only while levelCompletetion is exactly
				// 0. It carries the restart count and time already updated above.
				if (getLevelData ("levelCompletetion") == 0) {
					TrackDataCheese dat = new TrackDataCheese (currentLevel, 
					                                   CustomMouseManager.ClickAmount, 
					                                   getLevelData ("levelRestarts"),  
					                                   getLevelData ("levelTimeSpent"),  
					                                   false);
					
					Debug.Log ("Sending unsuccessfull level.");
					Tracker.GetInstance ().TrackEvent (dat);
				}
			}
			
			// This only sets up the request. Setting TargetAlpha to 1 starts the fade, and
			// reloadLevel waits for it to finish before loading.
			levelToLoad = levelId;
			reloadDelay = delay;
			reloadRequest = true;
			
			CameraScript.maxZoomRequest = false;
			CameraScript.maxUnZoomRequest = true;
			LevelMap.opened = false;
			RoomSelectObject.zoomedIn = false;
			CameraUtils.FadeLayer.GetLastestInstance().TargetAlpha = 1f;
		} else {
			PurchaseHandler.GetInstance ().ForceToBuyTheApp ();
		}
	}

	/// <summary>
	/// A level is open when levelCompletetion is 0 or more. The default of -1 and the -1 and -2
	/// sentinels for the menu and for ids without rows all read as locked.
	/// </summary>
	public bool isLevelUnlocked(int ptr) {
		return getHandler ().getLevelData (ptr, "levelCompletetion") >= 0;
	}

	/// <summary>
	/// Installs the default table right after construction, so the first caller sees fully
	/// populated rows.
	/// </summary>
	public static LevelHandler getHandler() {
		if (singleTon == null) {
			singleTon = new LevelHandler();
			singleTon.resetLevelData();
		}
		return singleTon;
	}
		
	/// <summary>
	/// Maps ids 1 to 35 in blocks of five to K, G, Z, B, D, P and O, and ids 38 to 42 to V, giving
	/// a letter plus a position from 1 to 5. For example, 17 gives B2 and 40 gives V3. Any other
	/// id, including 0, 36 and 37, yields K1.
	/// </summary>
	private static string GetLevelName(int _levelId)
	{
		// Default Starting chapter.
		string chapter = "K";
		int positionInLevel = 1;
		
		if(_levelId >= 1 && _levelId <= 5) {
			chapter = "K";
			positionInLevel = _levelId;
		} else if(_levelId >= 6 && _levelId <= 10) {
			chapter = "G";
			positionInLevel = _levelId - 5;
		} else if(_levelId >= 11 && _levelId <= 15) {
			chapter = "Z";
			positionInLevel = _levelId - 10;
		} else if(_levelId >= 16 && _levelId <= 20) {
			chapter = "B";
			positionInLevel = _levelId - 15;
		} else if(_levelId >= 21 && _levelId <= 25) {
			chapter = "D";
			positionInLevel = _levelId - 20;
		} else if(_levelId >= 26 && _levelId <= 30) {
			chapter = "P";
			positionInLevel = _levelId - 25;
		} else if(_levelId >= 31 && _levelId <= 35) {
			chapter = "O";
			positionInLevel = _levelId - 30;
		} else if(_levelId >= 38 && _levelId <= 42) {
			chapter = "V";
			positionInLevel = _levelId - 37;
		}
		return chapter + positionInLevel;
	}

	/// <summary>
	/// Computes chapter * 5 + digit, so "B4" gives 3 * 5 + 4 = 19; the V chapter skips 36 and 37,
	/// so "V1" gives 38. Only the second character is read as the position, and int.Parse throws
	/// if it is not a digit. A first letter outside the list counts as chapter K.
	/// </summary>
	public static int GetLevelId(string _levelId)
	{
		int chapter = 0;
		int positionInLevel = 1;
		
		if(_levelId == "End")
		{
			return 36;
		}
		else if(_levelId == "Menu") 
		{
			return 0;
		}
		else if(_levelId != string.Empty) {
			if(_levelId[0] == 'K') {
				chapter = 0;
			} else if(_levelId[0] == 'G') {
				chapter = 1;
			} else if(_levelId[0] == 'Z') {
				chapter = 2;
			} else if(_levelId[0] == 'B') {
				chapter = 3;
			} else if(_levelId[0] == 'D') {
				chapter = 4;
			} else if(_levelId[0] == 'P') {
				chapter = 5;
			} else if(_levelId[0] == 'O') {
				chapter = 6;
			} else if(_levelId[0] == 'V') {
				chapter = 7;
			}
			positionInLevel = int.Parse(_levelId[1] + string.Empty);
		}
		// For example, "Z3" gives 2 * 5 + 3 = 13.
		return chapter * 5 + positionInLevel + (chapter == 7 ? 2 : 0);
	}

	/// <summary>
	/// Returns the name that follows in the play order, which runs through chapters Z, P, G, K, D,
	/// B and O and then End, with levels inside a chapter out of numeric order. V runs V1 to V5 and
	/// then Menu. Callers convert the result with GetLevelId; for example, id 13 is Z3, the next
	/// name is Z2, and GetLevelId gives 12.
	/// </summary>
	public static string GetNextLevel(int _currentLevel)
	{
		// Ids without a chapter name come out of GetLevelName as K1, so they continue at K4.
		switch(GetLevelName(_currentLevel))
		{
		case "V1":
			return "V2";
		case "V2":
			return "V3";
		case "V3":
			return "V4";
		case "V4":
			return "V5";
		case "V5":
			return "Menu";
		case "Z3":
			return "Z2";
		case "Z2":
			return "Z1";
		case "Z1":
			return "Z4";
		case "Z4":
			return "Z5";
		case "Z5":
			return "P1";
		case "P1":
			return "P5";
		case "P5":
			return "P4";
		case "P4":
			return "P3";
		case "P3":
			return "P2";
		case "P2":
			return "G1";
		case "G1":
			return "G4";
		case "G4":
			return "G5";
		case "G5":
			return "G3";
		case "G3":
			return "G2";
		case "G2":
			return "K2";
		case "K2":
			return "K3";
		case "K3":
			return "K1";
		case "K1":
			return "K4";
		case "K4":
			return "K5";
		case "K5":
			return "D4";
		case "D4":
			return "D3";
		case "D3":
			return "D1";
		case "D1":
			return "D2";
		case "D2":
			return "D5";
		case "D5":
			return "B2";
		case "B2":
			return "B3";
		case "B3":
			return "B4";
		case "B4":
			return "B5";
		case "B5":
			return "B1";
		case "B1":
			return "O3";
		case "O3":
			return "O4";
		case "O4":
			return "O5";
		case "O5":
			return "O2";
		case "O2":
			return "O1";
		case "O1":
			return "End";
		default:
            return string.Empty;
		}
	}
	
	/// <summary>
	/// Must stay the inverse of GetNextLevel. Z3 and V1 have no entry because nothing comes before
	/// them, so they return an empty string.
	/// </summary>
	public static string GetBeforeLevel(int _currentLevel)
	{
		// Ids without a chapter name come out of GetLevelName as K1, so they return K3.
		switch(GetLevelName(_currentLevel))
		{
		case "V2":
			return "V1";
		case "V3":
			return "V2";
		case "V4":
			return "V3";
		case "V5":
			return "V4";
		case "Z2":
			return "Z3";
		case "Z1":
			return "Z2";
		case "Z4":
			return "Z1";
		case "Z5":
			return "Z4";
		case "P1":
			return "Z5";
		case "P5":
			return "P1";
		case "P4":
			return "P5";
		case "P3":
			return "P4";
		case "P2":
			return "P3";
		case "G1":
			return "P2";
		case "G4":
			return "G1";
		case "G5":
			return "G4";
		case "G3":
			return "G5";
		case "G2":
			return "G3";
		case "K2":
			return "G2";
		case "K3":
			return "K2";
		case "K1":
			return "K3";
		case "K4":
			return "K1";
		case "K5":
			return "K4";
		case "D4":
			return "K5";
		case "D3":
			return "D4";
		case "D1":
			return "D3";
		case "D2":
			return "D1";
		case "D5":
			return "D2";
		case "B2":
			return "D5";
		case "B3":
			return "B2";
		case "B4":
			return "B3";
		case "B5":
			return "B4";
		case "B1":
			return "B5";
		case "O3":
			return "B1";
		case "O4":
			return "O3";
		case "O5":
			return "O4";
		case "O2":
			return "O5";
		case "O1":
			return "O2";
		case "End":
			return "O1";
		default:
            return string.Empty;
		}
	}

}
