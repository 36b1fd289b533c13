/*
 * Action opens the microwave keyboard with empty input; start closes it and empties it.
 */
using UnityEngine;

public class OpenKeyboardScript : ActivateItem {
	
	
	public override void onStart() {
		MicrowaveKeyboard.opened = false;
		MicrowaveKeyboard.InPut = "";
	}
	
	public override void onAction() {
		MicrowaveKeyboard.opened = true;
		MicrowaveKeyboard.InPut = "";
	}
	
	
}
