/*
 * A lever that, while not unlocked, cycles its Value from 0 to 3 on each action. It shows the
 * matching colour sprite and moves down 45 units per step, returning to its start at 0. After any
 * lever moves while all three doors are open, tryToUnlock checks for red 1, green 1 and blue 3.
 * That combination locks all three levers, reveals the cheese sliding up 400 units and activates
 * mechDoors.
 */
using UnityEngine;

public class LeverScript : ActivateItem {


	public GameObject leverBlue;
	public GameObject leverRed;
	public GameObject leverGreen;

	public GameObject mechDoors;

	public string color="b";

	public GameObject door0;
	Door doorS0;

	public GameObject door1;
	Door doorS1;

	public GameObject door2;
	Door doorS2;

	Vector3 initPos;

	bool _unlocked=false;

    public bool Unlocked
    {
        get { return _unlocked; }
        set { _unlocked = value; }
    }

    public GameObject cheese;


  
	public int Value = 0;
	tk2dSprite sprite;
	public override void onStart() {
		sprite = gameObject.GetComponent<tk2dSprite> ();
		initPos = gameObject.transform.localPosition;
		doorS0 = door0.GetComponent<Door> ();
		doorS1 = door1.GetComponent<Door> ();
		doorS2 = door2.GetComponent<Door> ();
        cheese.SetActive(false);
	}

	public override void onAction() {
		if (!_unlocked) {
			if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
				audio.Play();
			}
			Value++;
			if (Value > 3) {
				Value = 0;
			}

			updateSprite ();
			if (doorS0.opened && doorS1.opened && doorS2.opened) {
				tryToUnlock ();
			}
		}
    }

	


	public void updateSprite () {
		// Sprite names run from 1 to 4, so Value 2 with color b shows lever-b3.
		sprite.SetSprite (sprite.GetSpriteIdByName ("lever-"+color+""+(Value+1)));
		gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3 (0,-45,0);
		if (Value == 0) {
			gameObject.transform.localPosition = initPos;
		}
	}

	public void tryToUnlock () {
	
		LeverScript leverRedS = leverRed.GetComponent<LeverScript> ();
		if (leverRedS != null && leverRedS.Value == 1) {
			LeverScript leverGreenS = leverGreen.GetComponent<LeverScript> ();
			if (leverGreenS != null && leverGreenS.Value == 1) {
				LeverScript leverBlueS = leverBlue.GetComponent<LeverScript> ();
				if (leverBlueS != null && leverBlueS.Value == 3) {
					leverRedS.Unlocked=true;
					leverBlueS.Unlocked=true;
					leverGreenS.Unlocked=true;
					cheese.SetActive(true); 
					Predmet cheeseItem = cheese.GetComponent<Predmet>();
					// Start is invoked by hand right after activation, before _item is used for
					// the teleport and move.
					cheeseItem.Start();
					cheeseItem._item.teleport(
						 new Vector3(1492, 896, -600)
						);
					cheeseItem._item.moveToDestination(new Vector3(1492, 1296, -600));
					mechDoors.SetActive(true);
				}
			}
		}
	}
}
