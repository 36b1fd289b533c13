// Stand-in for the native OK dialog plugin: Show writes the dialog to the console and keeps the
// last one shown in lastShown.
using UnityEngine;

public class NativeAlert : MonoSingletonPersistent<NativeAlert>
{
	public string lastShown;

	public void Show (string title, string message, string button)
	{
		lastShown = title + "\n" + message + "\n[" + button + "]";
		Debug.Log ("NativeAlert: " + lastShown);
	}
}
