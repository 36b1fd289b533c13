/*
 * A hexagonal puzzle cell with six wire stubs. wires holds their base layout, and updateRotation
 * turns it by rot sixth-turns into transformedWires, drawing one child sprite per stub. Each
 * physics step refreshes rotation and sprite, and a click released over the cell adds one to rot.
 * LightNeightbours spreads energy recursively from a lit or source cell to each unlit neighbour
 * whose opposite stub also faces back. setNeightBours and connect write both ends of a link,
 * pairing direction i with i+3 mod 6.
 */
using UnityEngine;

public class Bulb : MonoBehaviour {




	public Bulb[] neightbours = new Bulb[6];

	public int rot = 0;
	public bool Source = false;

	public bool possibility = false;
	public bool energy = false;
	ClickableObject _co;
	public bool[] wires = new bool[]{false,false,false,false,false,false};
	public bool[] transformedWires= new bool[]{false,false,false,false,false,false};
	Transform _tran;

	bool mouseDown=false;

	void Start () {
		_tran = gameObject.transform;
		_co = new ClickableObject (gameObject);
		_co.SpriteRadius = 120;
	}


	void Update () {
	}



	void FixedUpdate() {
		updateRotation ();
		updateSprite ();
		if (_co.hoverTest ()) {
			if (Input.GetMouseButton (0)) {
				mouseDown = true;
			}else if(mouseDown){
				mouseDown = false;
				rot++;
				if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
					audio.Play();
				}
				updateRotation();
			}
		} else {
			mouseDown=false;
		}
	}

	public void LightNeightbours(){
		if (energy || Source) {
			for(int i = 0;i!=6;i++){
				if(transformedWires[i] && neightbours[i]!=null  && neightbours[i].transformedWires[getSwapedPoition(i)] && !neightbours[i].energy){
					neightbours[i].energy=true;
					neightbours[i].LightNeightbours();
				}
			}
		}
	}
	
	public void updateRotation () {
		
		
		
		if (rot == 6) {
			rot = 0;
		}
		for (int i = 0; i != 6; i++) {
			
			// Stub i moves to slot i+rot, wrapped into 0..5; for example, rot 2 moves stub 5 to
			// slot 1.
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
		
		
		
		if (_tran == null) {
			_tran = gameObject.transform;
		}
		for (int i = 0; i < _tran.childCount; i++) {
			
			
			Transform wire = _tran.GetChild (i);
			
			wire.gameObject.renderer.enabled = wires [i];
			wire.rotation = Quaternion.identity;
			wire.eulerAngles = new Vector3 (0, 0, -30 - (i * 60) - (60 * rot));
		}
	}
	
	public void updateSprite () {
		
		tk2dSprite sr = gameObject.GetComponent<tk2dSprite> ();
		if (energy || Source) {
			sr.SetSprite (sr.GetSpriteIdByName ("light bulb2"));
		} else {
			sr.SetSprite (sr.GetSpriteIdByName ("light bulb"));
		}
	}
	
	public void setNeightBours ( Bulb b, int ptr) {
		neightbours[ptr] = b;
		b.neightbours [getSwapedPoition(ptr)] = this;
	}

	public bool connect (int i) {
		if(neightbours[i]==null){
			return false;
		}
		neightbours[i].wires[getSwapedPoition(i)]=true;
		wires[i]=true;
		possibility=true;
		return true;
	}

	private int getSwapedPoition (int i) {
		switch (i) {
		case 0: return 3;
		case 1: return 4;
		case 2: return 5;
		case 3: return 0;
		case 4: return 1;
		case 5: return 2;
		}
		return -1;
	}

}
