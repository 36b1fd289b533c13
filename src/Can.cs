/*
 * One of three cans in a shell game, all driven by a shared CanManager state number. A click from
 * idle lifts the cans (state 0), then they lower (1). A further click hides the key under its can
 * and starts the shuffle (3): each can picks a random free slot of three, counting down mixCount,
 * and glides there. When the picks run out and every can has arrived, state 4 lets the player
 * click a can. The key's can reveals the key and enables its Predmet (5); any other can restarts
 * from the lift with 30 picks.
 */
using UnityEngine;

public class Can : MonoBehaviour {
	
	public static bool finished_mixing=false;

	public GameObject key;



	public CanManager canManager;


	ClickableObject _co;
	
	Vector3 spawn;
	
	Transform _tran;
	public bool stepFinished=false;
	public int randomDest = -1;

	bool addedToList = false;

	public int myOldDest=-1;

	public static int initializations = 0;

	void Start () {
		_co = new ClickableObject(gameObject);
		_co.SpriteRadius = 100;
		_tran = gameObject.transform;
		spawn = gameObject.transform.position;
		resetAll ();
		initializations++;
		// The static count wraps after three cans, so a fourth Start, as when the scene loads
		// again, empties the shared list before re-registering.
		if (initializations == 4) {
			initializations=1;
			canManager.cans2.Clear();
		}
		if (!addedToList) {
			canManager.cans2.Add(this);
			addedToList = true;
		}
		
	}
	
	bool resetNext = true;
	void FixedUpdate () {
		// Slot occupancy is rebuilt every step from each can's current pick, so a can only chooses
		// a slot no other can holds.
		canManager.cans = new bool[] { false, false, false };
		foreach (Can c in canManager.cans2) {
			if (c.randomDest != -1) {
				canManager.cans [c.randomDest] = true;
			}
		}
		if (_co.hoverTest () && Input.GetMouseButton (0)) {
			// Mouse pressed
			if(canManager.state == -1){
				canManager.state = 0;
				randomDest = -1;
			}
			if(canManager.state == 2){
				canManager.state = 3;
			}
			if(canManager.state == 4){
				if(key!=null){
					canManager.state = 5;
					key.renderer.enabled = true;
					Predmet predmetS = key.GetComponent<Predmet>();
					if(predmetS!=null){
						predmetS.enabled=true;
						predmetS._item.teleport(_tran.position+new Vector3(0,0,1));
					}
				}else{
				resetAll();
				}
			}
		}
		
		
		if (canManager.state == 0 || canManager.state == 5) {
			if(key!=null){
				if(canManager.state == 5){
					Predmet predmetS = key.GetComponent<Predmet>();
					if(predmetS!=null){
						predmetS.enabled=true;
					}
				}else{
					Predmet predmetS = key.GetComponent<Predmet>();
					if(predmetS!=null){
						predmetS.enabled=false;
					}
				}
					key.renderer.enabled = true;
			}

			Vector3 pos = new Vector3 (_tran.position.x, spawn.y + 350, _tran.position.z);
			if (Vector3.Distance (_tran.position, pos) < 25) {
				if (canManager.state == 0) {
					canManager.state = 1;
				}
			} else {
				// Moves a tenth of the remaining gap per step, so the can nears its target without
				// reaching it; hence the 25 and 10 thresholds.
				_tran.position = new Vector3 (
					_tran.position.x + (pos.x - _tran.position.x) / 10, 
					_tran.position.y + (pos.y - _tran.position.y) / 10, 
					_tran.position.z
					);
			}
		}
		
		if (canManager.state == 1) {
			Vector3 pos = new Vector3 (_tran.position.x, spawn.y, _tran.position.z);
			if (Vector3.Distance (_tran.position, pos) < 10) {
				canManager.state = 2;
			} else {
				_tran.position = new Vector3 (
					_tran.position.x + (pos.x - _tran.position.x) / 10, 
					_tran.position.y + (pos.y - _tran.position.y) / 10, 
					_tran.position.z
					);
			}
		}
		
		if (canManager.state == 3) {
			if(key != null){
				key.renderer.enabled = false;
				key.transform.position = transform.position+new Vector3(0,0,1);
			}
			
			if (randomDest == -1) {
				
				int dest = UnityEngine.Random.Range (0, 3);

				// A taken slot leaves randomDest at -1, and the pick is retried next step.
				if (!canManager.cans [dest]) {
					randomDest = dest;

					if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
						audio.Play();
					}
					canManager.mixCount--;
				}
			}
			Vector3 pos = new Vector3 (1200+(225*randomDest), spawn.y, spawn.z);
			
				

			if (Vector3.Distance (_tran.position, pos) < 10) {
						   // Arriving with picks left frees the can to choose again; arriving
						   // after the last pick marks it done.
						   if (canManager.mixCount > 0) {
					myOldDest=randomDest;
					randomDest=-1;
				}
					if (canManager.mixCount <= 0) {
						stepFinished=true;
						if(this.audio!=null && this.audio.isPlaying){
							this.audio.Stop();
						}

						if(readyToPick()){
							canManager.state=4;
						}
					}
			}
			if(randomDest != -1){
				_tran.position = Vector3.Lerp(_tran.position, pos, Time.deltaTime * 3);
			}
		}
		
	}

	bool readyToPick(){
		foreach (Can c in canManager.cans2) {
			if(!c.stepFinished){
				return false;
			}
		
		}
		return true;
	}
	
	private void resetAll () {
		canManager.mixCount=30;
		
		
		
		foreach (Can c in canManager.cans2) {
			
			
			canManager.state = 0;
			c.randomDest = -1;
			c.stepFinished=false;
		}
	}
	
}
