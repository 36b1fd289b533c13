using UnityEngine;

/// <summary>
/// Holds the PaintParts of a picture copy. Setting `empty` clears them once for painting; the copy
/// is completed when every part has its target colour.
/// </summary>
public class PartManager : MonoBehaviour {
	public bool empty;
	public int emptyRate;
	private bool _cleared;

	void Update () {
		if (empty && !_cleared)
		{
			_cleared = true;
			foreach (PaintPart p in GetComponentsInChildren<PaintPart>()) p.ClearColor();
		}
	}

	public bool Completed () {
		// Not completed before the parts were cleared, as they start in their target colours.
		if (!_cleared) return false;
		foreach (PaintPart p in GetComponentsInChildren<PaintPart>())
		{
			if (!p.isDone()) return false;
		}
		return true;
	}
}
