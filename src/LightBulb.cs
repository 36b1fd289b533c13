/*
 * A second hex wiring puzzle on a fixed map four wide and eight tall. Each cell is registered in a
 * static array by the two digits at positions 4 and 5 of its name. Cells start at a random
 * rotation, read their stubs from which child sprites are visible, and turn one sixth on a
 * released click. Every fifth physics step a cell refreshes its energy from its neighbours, and
 * checkForDarkness counts lit cells. Exactly 11 lit cells hides the darkness, enables the cheese's
 * Predmet and freezes every cell. Two small scripts follow: one spins its object while running,
 * the other scrolls its texture while pulling.
 */
using UnityEngine;

public class LightBulb : MonoBehaviour {
	
	public static bool finished = false;
	
	ClickableObject _co;
	
	Transform _tran;
	
	public int rot = 0;
	
	public bool Source = false;
	public bool possibility = false;
	public bool energy = false;
	
	public bool[] wires = new bool[]{
		false,false,false,false,false,false
	};
	public bool[] transformedWires = new bool[]{
		false,false,false,false,false,false
	};
	
	public static GameObject[] map = new GameObject[32];
	
	public static GameObject darkness;
	public static GameObject cheese;
	
	Vector2 coords;
	
	bool wasDown=false;

	int timer = 5;
	
	// Use this for initialization
	void Start () {
		_co = new ClickableObject (gameObject);
		finished = false;
		_tran = gameObject.transform;
		rot = UnityEngine.Random.Range (0, 6);
		updateRotation ();
		updateSprite ();
		
		// For a name like Bulb21, this gives x 2 and y 1, stored at index 2 + 1 * 4 = 6.
		coords = new Vector2 (int.Parse ("" + this.gameObject.name.ToCharArray ()[4]), int.Parse ("" + this.gameObject.name.ToCharArray ()[5]));
		
		map [((int)coords.x) + ((int)coords.y * 4)] = this.gameObject;
		
		for (int i = 0; i < 6; i++) {
			if(gameObject.transform.GetChild(i).gameObject.renderer.enabled){
				wires[i]=true;
			}
		}		
	}
	
	void Update () {
		
	}
	
	void FixedUpdate () {
		
		this.enabled = !finished;
		
		if (_co.hoverTest ()) {
			if (Input.GetMouseButton (0)) {
				// Mouse pressed
				wasDown=true;
			} else if (wasDown) {
				wasDown = false;
				rot++;
				updateRotation ();
			}
		}
		
		timer--;
		
		
		
		
		// Energy is cleared every step and set again only by this cell's fifth-step refresh or by
		// a lit neighbour's spread.
		energy = false;
		if (timer <= 0) {
			
			timer = 5;
			progressEnergy ();
			updateRotation ();
			updateSprite ();
			checkForDarkness ();
		}
		
	}
	
	public void updateRotation () {
		
		
		
		if (rot == 6) {
			rot = 0;
		}
		for (int i = 0; i < _tran.childCount; i++) {
			
			
			Transform wire = _tran.GetChild (i);
			
			
			
			wire.rotation = Quaternion.identity;
			wire.eulerAngles = new Vector3 (0, 0, -30 - (i * 60) - (60 * rot));
		}
		
		
		for (int i = 0; i != 6; i++) {
			
			int newPos=i+rot;
			if(newPos>5){
				newPos-=6;
			}
			if (wires [i]) {
				transformedWires[newPos]=true;
			}else{		
				transformedWires[newPos]=false;
			}
		}
		
	}
	
	public void updateSprite () {
		
		tk2dSprite sr = gameObject.GetComponent<tk2dSprite> ();
		if (energy) {
			sr.SetSprite (sr.GetSpriteIdByName ("light bulb2"));
		} else {
			sr.SetSprite (sr.GetSpriteIdByName ("light bulb"));
		}
	}
	
	public void progressEnergy () {
		
		
		if (Source) {
			energy = true;
		}
		// A lit cell pushes energy recursively to each unlit neighbour whose opposite stub faces
		// back; an unlit cell instead takes energy from such a neighbour that is already lit.
		if (energy) {
			for (int i = 0; i < 6; i++) {
				if (transformedWires [i]) {
					
					LightBulb neighbour = getBulb (coords, i);
					if (neighbour != null) {
						// j is the opposite side, i + 3 wrapped into 0..5, so side 4 meets side 1.
						int j = i + 3;
						if (j > 5) {
							j -= 6;
						}
						if (neighbour.transformedWires [j] && neighbour.energy == false) {
							neighbour.energy = true;
							neighbour.progressEnergy ();
							neighbour.updateSprite ();
						}
					}
				}
				
				
			}
			
			
		} else {
			
			for (int i = 0; i < 6; i++) {
				if (transformedWires [i]) {
					
					LightBulb neighbour = getBulb (coords, i);
					if (neighbour != null) {
						int j = i + 3;
						if (j > 5) {
							j -= 6;
						}
						if (neighbour.transformedWires [j] && neighbour.energy == true) {
							energy = true;
						}
					}
					
					
				}
				
				
			}
		}
		
		
	}
	
	/// <summary>
	/// Direction 0 is y+1, 1 is x+1, 2 is x+1,y-1, 3 is y-1, 4 is x-1 and 5 is x-1,y+1. Any other
	/// direction keeps (-5,-5) and so returns null.
	/// </summary>
	public static LightBulb getBulb (Vector2 coords, int way) {
		
		Vector2 newCoords = new Vector2 (-5, -5);
		if (way == 0) {
			newCoords = new Vector2 ((int)coords.x, (int)coords.y + 1);
		} else
			if (way == 1) {
			newCoords = new Vector2 ((int)coords.x + 1, (int)coords.y);
		} else
			if (way == 2) {
			newCoords = new Vector2 ((int)coords.x + 1, (int)coords.y - 1);
		} else
			if (way == 3) {
			newCoords = new Vector2 ((int)coords.x, (int)coords.y - 1);
		} else
			if (way == 4) {
			newCoords = new Vector2 ((int)coords.x - 1, (int)coords.y);
		} else
			if (way == 5) {
			newCoords = new Vector2 ((int)coords.x - 1, (int)coords.y + 1);
		}
		
		// Neighbours outside the four-wide map (x 0..3, y 0..7) count as missing.
		if (newCoords.x > 3 || newCoords.y > 7 || newCoords.x < 0 || newCoords.y < 0) {
			return null;
		}
		
		if (map [((int)newCoords.x) + ((int)newCoords.y * 4)] == null) {
			return null;
		}
		
		LightBulb b = map [((int)newCoords.x) + ((int)newCoords.y * 4)].GetComponent<LightBulb> ();
		
		
		return b;
	}
	
	public static void checkForDarkness () {
		int amountOfEnergized = 0;
		if (cheese == null) {
			cheese = GameObject.Find ("cheese");
		}
		// The first call only finds Darkness and counts nothing; counting starts on a later call.
		if (darkness == null) {
			darkness = GameObject.Find ("Darkness");
		} else {
			
			for (int i = 0; i < 32; i++) {
				if (map [i] != null) {
					LightBulb lb = map [i].GetComponent<LightBulb> ();
					if (lb.energy) {
						amountOfEnergized++;
					}
				}
			}
			
			if (amountOfEnergized == 11) {
				darkness.renderer.enabled = false;
				
				Predmet predmetS = cheese.GetComponent<Predmet>();
				predmetS.enabled=true;
				finished = true;
			}
		}
	}
}

public class MechanicWheel : MonoBehaviour {
	
	
	
	public bool running = false;
	
	public float factor = 1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate () {
		if (running) {
			
			// Turns 0.1 per physics step about the z-axis; a negative factor reverses the
			// direction.
			this.gameObject.transform.RotateAround (new Vector3 (0, 0, factor), 0.1f);
		}
	}
}

public class RopeScript : MonoBehaviour {
	
	Renderer _rend;
	public bool pulling = false;
	
	Vector2 offset= new Vector2(0,0);
	
	// Use this for initialization
	void Start () {
		_rend = gameObject.renderer; 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate () {
		
		if (pulling) {
			
			// Scrolls the main texture 0.05 further on y each physics step, with no wrap.
			offset = new Vector2(0, offset.y+ 0.05f);
			_rend.material.SetTextureOffset("_MainTex", offset);
		}
		
	}
}
