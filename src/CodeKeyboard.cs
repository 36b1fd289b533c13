using UnityEngine;

/// <summary>
/// A code keypad with its own static state per keypad class T: its children (the keys) are shown
/// while it is opened. A key button sends OnKey with its digit, the close button sends Close.
/// Typing `code` unlocks it and closes it.
/// </summary>
public class CodeKeyboard<T> : MonoBehaviour {
	public static bool opened;
	public static bool unlocked;
	public static string InPut = string.Empty;
	public string code;

	void Update () {
		for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(opened);
	}

	public void OnKey (string digit) {
		if (!opened) return;
		InPut += digit;
		if (InPut == code)
		{
			unlocked = true;
			Close();
		}
		else if (InPut.Length >= code.Length) InPut = string.Empty;
	}

	public void Close () {
		opened = false;
		InPut = string.Empty;
	}
}
