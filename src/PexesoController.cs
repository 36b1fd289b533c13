/*
 * Runs a memory-pairs game between the player and PexesoAI on a 5x5 grid with its centre empty.
 * Clicks reveal units. FixedUpdate compares the first two revealed units and starts a coroutine
 * that, after two seconds, either removes and scores a matched pair or hides a mismatch. _turn 0
 * is the AI and 1 the player, and _clicks caps a turn at two reveals. When the grid is empty, the
 * player gets the cheese only with a higher score; otherwise the game restarts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PexesoController : MonoBehaviour {
	public GameObject prefab;
	public GameObject cheese;
	public tk2dTextMesh AIScoreText;
	public tk2dTextMesh PlayerScoreText;
	int _turn = 0;
	int _clicks = 0;
	int _playerScore = 0;
	int _aiScore = 0;
	int width = 5;
	int height = 5;
	bool _animation = false;
	List<PexesoUnit> pexesos = new List<PexesoUnit>();

	public List<PexesoUnit> Pexesos { 
		get {
			return pexesos;
		}
	}

	public bool isMyTurn {
		get {
			return (_turn == 1 && _clicks <= 1);
		}
	}

	public bool isAITurn {
		get {
			return (_turn == 0 && _clicks <= 1);
		}
	}

	public bool finished {
		get {
			return (pexesos.Count == 0);
		}
	}

	/// <summary>
	/// Picks a type from 1 to 12 held by fewer than two units and retries otherwise, so 24 cells
	/// make exactly twelve pairs.
	/// </summary>
	public int getType() {
		int type = Random.Range(1, 13);
		int uses = 0;
		foreach (PexesoUnit p in pexesos)
			if (p.Type == type)
				uses++;
		if (uses >= 2)
			return getType();
		return type;
	}

	public void clickedOn(PexesoUnit u) {
		// Revealed units and a third click in the same turn are ignored.
		if (u.Revealed || _clicks >= 2)
			return;
		u.Revealed = true;
		if (u.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			u.audio.Play();
		_clicks++;
	}

	public void clickedOnByAI(PexesoUnit u) {
		// The AI may click only on its own turn, under the same limits as the player.
		if (!this.isAITurn || u.Revealed || _clicks >= 2)
			return;
		if (u.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			u.audio.Play();
		u.Revealed = true;
		_clicks++;
	}

	void resetAll() {
		generateMap();
		_turn = 0;
		_aiScore = 0;
		_playerScore = 0;
		_animation = false;
		AIScoreText.text = ""+_aiScore;
		AIScoreText.ForceBuild();
		PlayerScoreText.text = ""+_playerScore;
		PlayerScoreText.ForceBuild();
	}

	// Use this for initialization
	void Start () {

		resetAll();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (finished) {
			// A tie counts as a loss and rebuilds the grid.
			if (_playerScore <= _aiScore) {
				resetAll();
			}
			else
			{
				cheese.SetActive(true);
				enabled = false;
			}
		}
		PexesoUnit firstRevealed = null;
		// Only the first two revealed units matter: a match starts removal, while a mismatch
		// starts hiding and stops the scan.
		foreach (PexesoUnit p in pexesos) {
			if (p.Revealed) {
				if (firstRevealed == null) {
					firstRevealed = p;
				} else
					if (p.Type == firstRevealed.Type) {
						StartCoroutine(removePexesos(p, firstRevealed));
					} else {
						StartCoroutine(hidePexesos(p, firstRevealed));
						return;
					}
			}
		
		}
	}

	void generateMap() {
		for (int i = 0; i < width; i++) {
			for (int j = 0; j < height; j++) {
				// Skips the centre cell (2,2), leaving 24 cells.
				if (i == width/2 && j == height/2)
					continue;
				generatePexesoUnit(i, j);
			}
		}
	}

	void generatePexesoUnit(int x, int y) {
		GameObject clone = (GameObject) GameObject.Instantiate(prefab);
		clone.transform.parent = this.gameObject.transform;
		// Cells sit 256 units apart in local space, just in front of the parent.
		clone.transform.localPosition = new Vector3(x*256, y*256, -1);
		PexesoUnit unit = clone.GetComponent<PexesoUnit>();
		pexesos.Add(unit);
		clone.SetActive(true);
		unit.X = x;
		unit.Y = y;
	}

	void resetTurn() {
		this._clicks = 0;
		// Swaps between AI and player and clears the clicks and the wait flag.
		this._turn = (_turn == 0 ? 1 : 0);
		_animation = false;
	}

	IEnumerator hidePexesos(PexesoUnit u1, PexesoUnit u2) {
		// Only the first coroutine started while no wait is pending acts; those started on later
		// frames during the two seconds do nothing.
		if (!_animation) {
			_animation = true;
			yield return new WaitForSeconds(2);
			u1.Revealed = false;
			u2.Revealed = false;
			resetTurn();
		}
	}

	IEnumerator removePexesos(PexesoUnit u1, PexesoUnit u2) {
		// Uses the same guard as hidePexesos, so a pair is removed and scored once.
		if (!_animation) {
			_animation = true;
			yield return new WaitForSeconds(2);
			if (u1 != null) {
				pexesos.Remove(u1);
				Destroy(u1.gameObject);
			}
			if (u2 != null) {
				pexesos.Remove(u2);
				Destroy(u2.gameObject);
			}
			// The pair goes to whoever's turn it is.
			if (_turn == 0) {
				_aiScore++;
				AIScoreText.text = ""+_aiScore;
				AIScoreText.ForceBuild();
			}
			else
			{
				_playerScore++;
				PlayerScoreText.text = ""+_playerScore;
				PlayerScoreText.ForceBuild();
			}
			// Two calls clear the clicks and leave _turn unchanged, so whoever found the pair
			// moves again.
			resetTurn();
			resetTurn();
		}
	}
}
