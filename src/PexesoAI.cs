/*
 * Plays the computer side of the pairs game.
 */
using UnityEngine;
using System.Collections.Generic;

public class PexesoAI : MonoBehaviour {
	public PexesoController controller;
	/// <summary>
	/// Keeps the four most recently seen revealed units, dropping the oldest first.
	/// </summary>
	List<PexesoUnit> remembered = new List<PexesoUnit>();

	int updateTimer = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		updateTimer--;
		// Runs every 30 fixed steps, the first after 10, recording newly revealed units and then
		// acting on its turn.
		if (updateTimer <= 0) {
			updateTimer = 30;
			foreach (PexesoUnit p in controller.Pexesos) {
				if (p.Revealed && !remembered.Contains(p)) {
					remembered.Add(p);
					if (remembered.Count > 4)
						remembered.RemoveAt(0);
				}
			}

			if (controller.isAITurn)
				doTurn();
		}
	
	}

	void doTurn() {

		bool randomize = true;

		foreach (PexesoUnit p1 in remembered) {
			// Destroyed units still in the list compare equal to null and are skipped.
			if (p1 == null) continue;
			foreach (PexesoUnit p2 in remembered) {
				if (p2 == null) continue;
				if (p2 != p1 && p2.Type == p1.Type) {
					controller.clickedOnByAI(p2);
					controller.clickedOnByAI(p1);
					Debug.Log("Remembers");
				}
			}
		}

		if (randomize) {
			foreach (PexesoUnit p in controller.Pexesos) {
				// The check passes only when the roll equals Count-1. Each unit has a 1-in-Count
				// chance, e.g. 1/24, so a pass may click nothing.
				if (Random.Range(0, controller.Pexesos.Count) > controller.Pexesos.Count-2) {
					controller.clickedOnByAI(p);
					break;
				}
			}
		}
	}
}
