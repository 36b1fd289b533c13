/*
 * Gives each letter one of five colours. EnableColor reveals every letter of a chosen colour and
 * shows its explosion for three seconds. The fifth call sets cheese.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XTextManager : MonoSingleton<XTextManager> {
	List<XChar> chars = new List<XChar>();
	/// <summary>
	/// booms and boomSounds are indexed like this array, so both need at least five entries.
	/// </summary>
	Color[] colors = {Color.green, new Color(0.25f, 0.25f, 1), Color.red, new Color(1, 0, 1), Color.yellow};
	public GameObject[] booms;
	public AudioSource[] boomSounds;
	int _explosions = 0;

	public void GetColor(XChar _c) {
		chars.Add(_c);
		_c.color = colors[Random.Range(0, colors.Length)];
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EnableColor(int i) {
		foreach (XChar c in chars) {
			// Letters match by colour, so every letter given colors[i] appears.
			if (c.color == colors[i])
				c.visible = true;
		}
		if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			boomSounds[i].Play();
		booms[i].SetActive(true);
		StartCoroutine(disableBoomAfrerTime(3, i));
		_explosions++;
		// Counts calls, not distinct colours, so repeating an index also counts.
		if (_explosions == 5) {
			LevelHandler.getHandler().appendData("cheese", 1);
		}

	}

	IEnumerator disableBoomAfrerTime(float time, int i) {
		yield return new WaitForSeconds(time);
		booms[i].SetActive(false);
	}
}
