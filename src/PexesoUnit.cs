/*
 * Shows one card of the pairs game. Revealed swaps its sprite between the face and the back, Start
 * takes its type from the controller, and OnClick forwards player clicks during the player's turn.
 */
using UnityEngine;

public class PexesoUnit : MonoBehaviour {
	int x = 0;
	int y = 0;
	int _type = -1;
	bool _revealed;
	tk2dSprite _sprite;
	public bool hasCheese = false;
	public PexesoController controller;

	public int X {
		get {
			return x;
		}
		set {
			x = value;
		}
	}

	public int Y {
		get {
			return y;
		}
		set {
			y = value;
		}
	}

	public int Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public bool Revealed {
		get {
			return _revealed;
		}
		set {
			_revealed = value;
			// A cheese card keeps its sprite and only updates the flag.
			if (hasCheese)
				return;
			if (_revealed) {
				// The face sprite is named "p" plus the type, e.g. "p7".
				_sprite.SetSprite(_sprite.GetSpriteIdByName("p"+Type));
			} else {
				_sprite.SetSprite(_sprite.GetSpriteIdByName("pexeso"));
			}
		}
	}
	// Use this for initialization
	void Start () {
		_sprite = gameObject.GetComponent<tk2dSprite>();
		Type = controller.getType();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick() {
		Debug.Log("Clicked");
		if (CustomMouseManager.CanClickOnObject() && controller.isMyTurn)
			controller.clickedOn(this);
	}
}
