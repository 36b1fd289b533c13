using UnityEngine;

/// <summary>
/// The numeric keypad TreasureScript opens: its children (the keys) are shown while it is opened.
/// A key button sends OnKey with its digit, the close button sends Close.
/// </summary>
public class NumericalKeyboard : MonoBehaviour {
	public static bool opened;
	public float activeDelay;
	public string InPut = string.Empty;

	void Update () {
		// Keys are ignored for activeDelay seconds after opening.
		if (activeDelay > 0) activeDelay -= Time.deltaTime;
		for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(opened);
	}

	public void OnKey (string digit) {
		if (opened && activeDelay <= 0) InPut += digit;
	}

	public void Close () {
		opened = false;
		InPut = string.Empty;
	}
}
