/*
 * Builds and runs a hexagonal wiring puzzle from Bulb cells. Start's steps must run in order: size
 * the grid, clone exampleObject into a skewed row-major grid, link neighbours, grow a random wire
 * tree out from the source cell, then turn every cell by a random amount. Each physics step resets
 * energy to the source alone, re-places the cells, floods power from the source and dims darkness
 * by the lit share. Once every cell is lit, the success animation plays (with a sound when
 * allowed), and 1.25 seconds later objectToUnlock is switched on and objectToLock off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BulbMinigame : MonoBehaviour {

	public int difficulty = 5;
	public float dimensionRatio = 3 / 2.25f;
	
	
	
	public Animation success;
	
	/// <summary>
	/// Starts far beyond any play time, so the unlock waits until the finish resets it. Once it
	/// reaches zero, the unlock and lock repeat every step.
	/// </summary>
	float _unlockDelay = 9999999.0f;
	
	public GameObject exampleObject;
	
	public GameObject objectToUnlock;
	public GameObject objectToLock;
	
	public Vector3 perLightStep = new Vector3 (200, 145+0, 250);
	List<GameObject> MAP;
	
	int amountOfBulbsWithPossibility = 0;
	
	public tk2dSprite darkness;
	
	public float mainLight  = 1;
	
	
	public int sourceX;
	public int sourceY;
	
	int width = -1;
	int height = -1;
	int[] sourceBulb = new int[]{-1,-1};

	bool audioPlayed=false;
	
	
	void Start () {
		CalculateDimensions ();
		GenerateChildren ();
		FinishAllNeightbours ();
		CalculatePath ();
		Randomize ();
	}
	


	void FixedUpdate(){
		UnlightAll ();
		RetransformAll ();
		LightAllConnected ();
		
		_unlockDelay -= Time.fixedDeltaTime;
		if (_unlockDelay <= 0) {
			
			objectToUnlock.SetActive(true);
			foreach(MonoBehaviour behaviour in objectToUnlock.GetComponents<MonoBehaviour>()){
				behaviour.enabled=true;
			}
			objectToLock.SetActive(false);
			
			
			
		}
		
		if (CheckForFinish () && audioPlayed == false) {
			audioPlayed = true;
			if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
				audio.Play();
			}
			success.Play();
			_unlockDelay = 1.25f;
			
		}
	}

	
	
	bool CheckForFinish(){
		int energised=0;
		int amount = MAP.Count;
		for (int x = 0; x < width; x++) {
			
			for (int y = 0; y < height; y++) {
				Bulb b = GetBulb(x,y);
				if(b.energy){
					energised++;
				}
				
			}
		}
		float ratio = (float)energised/(float)amount;
		
		// Alpha falls by a tenth of the lit share: with mainLight 1 and 15 of 30 cells lit, it
		// becomes 0.95.
		darkness.color = new Color (1, 1, 1,(mainLight - (ratio / 10)));
		
		
		
		if (energised == amount) {
			return true;
		}
		return false;
	}
	
	void Randomize () {
		for (int x = 0; x < width; x++) {

			for (int y = 0; y < height; y++) {
				Bulb b = GetBulb(x,y);

				b.rot=b.rot+UnityEngine.Random.Range(0,6);
				b.updateRotation();

			}
		}
	}
	
	void UnlightAll(){
		foreach (GameObject o in MAP) {
			Bulb b = o.GetComponent<Bulb>();
			b.energy = b.Source;
		}
		
	}
	
	
	void LightAllConnected () {
		GetSourceBulb ().LightNeightbours ();
		
		return;
		
	}
	
	
	
	void CalculatePath () {
		GetSourceBulb ();
		
		// Repeats full passes until every cell has been counted as reachable. Each pass can only
		// join cells that sit next to ones already joined.
		while (!MapIsReady ()) {
			
			for (int x = 0; x < width; x++) {
				
				for (int y = 0; y < height; y++) {
					CheckForPath (x, y);
				}
				
			}
			
		}
	}
	
	bool CheckForPath (int x, int y) {
		
		Bulb b = GetBulb (x, y);
		for (int i = 0; i < 6; i++) {
			if (b.wires [i]) {
				return true;
			}
		}
		// Two random directions are tried per pass; a cell that misses both waits for the next
		// pass.
		for (int i = 0; i < 2; i++) {
			int proba = UnityEngine.Random.Range (0, 6);
			if (b.neightbours [proba] != null && b.neightbours [proba].possibility) {
				if (b.connect (proba)) {
					amountOfBulbsWithPossibility++;
					
					return true;
				}
			}
			
		}
		
		
		return false;
	}
	
	void FinishAllNeightbours () {
		for (int x = 0; x < width; x++) {
			for (int y = 0; y < height; y++) {
				FindNeightbours (x, y);
			}
		}
	}
	
	void FindNeightbours (int x, int y) {
		
		Bulb b = GetBulb (x, y);
		// Only right, up and up-left links are made here; setNeightBours fills left, down and
		// down-right from the other cell.
		if (x < width - 1) {
			b.setNeightBours(GetBulb(x+1,y),1);
		}
		if (y < height - 1) {
			b.setNeightBours(GetBulb(x,y+1),0);
		}
		if (x > 0 && y < height - 1) {
			b.setNeightBours(GetBulb(x-1,y+1),5);
		}
		
		
	}
	
	bool MapIsReady () {
		return amountOfBulbsWithPossibility == (width * height);
	}
	
	
	public Bulb GetBulb (int x, int y) {
		return MAP [y * width + x].GetComponent<Bulb>();
	}
	
	public Bulb GetSourceBulb () {
		
		// The first call marks the cell at sourceX, sourceY as source and reachable and counts it;
		// later calls just return it.
		if (!GetBulb (sourceX, sourceY).Source) {
			sourceBulb[0] = sourceX;
			sourceBulb[1] = sourceY;
			
			
			GetBulb (sourceBulb[0], sourceBulb[1]).Source = true;
			GetBulb (sourceBulb[0], sourceBulb[1]).possibility = true;
			amountOfBulbsWithPossibility++;
			
		}
		return GetBulb (sourceBulb[0], sourceBulb[1]);
	}
	
	void GenerateChildren () {
		
		if (width == -1 || height == -1)
			throw new InvalidOperationException ("Missing dimension data, please make sure you have exectuted the calculateDimensions() function.");
		
		for (int i = 0; i < height; i++) {
			
			for (int j = 0; j < width; j++) {
				GameObject o = (GameObject)Instantiate (exampleObject);
				o.transform.parent = this.gameObject.transform;
				
				o.transform.localScale = Vector3.one;
				
				o.transform.position = Vector3.zero;
				
				// Each row shifts right by perLightStep.y and up by perLightStep.z, giving the hex
				// offset; for example, column 1, row 2 sits at (490, 500).
				o.transform.localPosition = new Vector3 ((j * perLightStep.x) + (i * perLightStep.y), (i * perLightStep.z), 0);
				
				
				o.name = "glb[" + j + "," + i + "]";
				MAP.Add (o);
				}
			
		}
		
		return;
		
	}
	
	private void CalculateDimensions () {
		
		if (difficulty <= 1)
			throw new InvalidOperationException ("Difficulty cannot be equal or less to one.");
		
		
		
		width = difficulty;
		// With the default difficulty 5 and ratio 3 / 2.25, height is (int)6.67 = 6, giving 30
		// cells.
		height = (int)(width * dimensionRatio);
		
		MAP = new List<GameObject> ();
		
		return;
	}
	void RetransformAll(){
		for (int i = 0; i < height; i++) {
			
			for (int j = 0; j < width; j++) {
				GameObject o = MAP[i*width+j];
				
				o.transform.parent = this.gameObject.transform;
				
				
				
				o.transform.position = Vector3.zero;
				
				o.transform.localPosition = new Vector3 ((j * perLightStep.x) + (i * perLightStep.y), (i * perLightStep.z), 0);
				
			}
			
		}
		
		return;		
	}
}
