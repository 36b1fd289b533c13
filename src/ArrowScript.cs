using UnityEngine;

/// <summary>
/// A pointer that sits at BasePosition and turns to face TargetPosition as the target moves.
/// A zero BasePosition means it has not been started.
/// </summary>
public class ArrowScript : MonoBehaviour {
	public Vector3 BasePosition { get; set; }
	public Transform TargetPosition { private get; set; }

	void Update () {
		if (TargetPosition == null) return;
		// Keeps its own z, its drawing depth.
		transform.position = new Vector3(BasePosition.x, BasePosition.y, transform.position.z);
		Vector3 d = TargetPosition.position - BasePosition;
		transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
	}
}
