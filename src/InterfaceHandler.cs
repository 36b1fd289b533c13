using UnityEngine;

/// <summary>
/// The in-game controls. While they are shown physics is paused, clicks are ignored and the
/// level timers stop.
/// </summary>
public class InterfaceHandler : MonoSingletonPersistent<InterfaceHandler> {

	private bool _UIControllsVisible = false;

	public bool UIControllsVisible {
		get { return _UIControllsVisible; }
	}

	public void ShowControlls () {
		_UIControllsVisible = true;
		GameController.PausePhysics ();
	}

	public void HideControlls () {
		_UIControllsVisible = false;
		GameController.PlayPhysics ();
	}
}
