/*
 * Action sets TreasureKeyboard.opened; start does nothing.
 */
using UnityEngine;

public class OpenTreasureScript : ActivateItem {
	
	
	public override void onStart() {
	}
	
	public override void onAction() {
		TreasureKeyboard.opened = true;
	}
	
	
}
