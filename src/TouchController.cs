using UnityEngine;

/// <summary>
/// Pointer input for the map camera: the drag movement of the pointer and the two-finger pinch.
/// </summary>
public class TouchController : MonoSingleton<TouchController> {

	/// <summary>
	/// The pointer's movement since the last frame while the button is held, zero otherwise,
	/// divided by the factor Camera2D multiplies it by, so the map moves with the pointer.
	/// </summary>
	public Vector2 difference;

	private Vector3 _lastPosition;
	private bool _held = false;

	void Update () {
		Vector3 position = Input.mousePosition;
		Camera2D cam = Camera2D.lastCamera;
		difference = Vector2.zero;
		if (_held && Input.GetMouseButton (0) && cam != null) {
			// World units per pixel over Camera2D's factor.
			float scale = 2f * cam.GetComponent<Camera> ().orthographicSize / Screen.height / (cam.moveSpeed * cam.zoom / 2.3f);
			difference = new Vector2 (position.x - _lastPosition.x, position.y - _lastPosition.y) * scale;
		}
		_held = Input.GetMouseButton (0);
		_lastPosition = position;
	}

	/// <summary>
	/// True while two touches are down; delta is the change of their distance this frame as a
	/// part of the screen height, positive as they close (Camera2D zooms out), negative as they open.
	/// </summary>
	public bool PinchZoom (out float delta) {
		delta = 0f;
		if (Input.touchCount != 2) return false;
		Touch a = Input.GetTouch (0);
		Touch b = Input.GetTouch (1);
		float before = Vector2.Distance (a.position - a.deltaPosition, b.position - b.deltaPosition);
		delta = (before - Vector2.Distance (a.position, b.position)) / Screen.height;
		return true;
	}
}
