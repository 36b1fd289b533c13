/*
 * Marks whether any watched object lies within 50 units of this node. fitIn snaps nearby objects
 * onto the node, and setEnableTranslates toggles their drag components.
 */
using UnityEngine;

public class TreeNode : MonoBehaviour {
	public GameObject[] lookingFor;
	public bool _isIn = false;
	float maximumDistance = 50;

	public bool isIn {
		get {
			return _isIn;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		bool isItemIn = false;
		foreach (GameObject ob in lookingFor) {
			// Distance uses only x and y, so depth is ignored.
			Vector2 pos1 = new Vector2(ob.transform.position.x, ob.transform.position.y);
			Vector2 pos2 = new Vector2(transform.position.x, transform.position.y);
			float distance = Vector2.Distance(pos1, pos2);
			if (distance < maximumDistance)
				isItemIn = true;
		}
		// Recomputed each step, so moving an item away clears the flag.
		_isIn = isItemIn;
	}

	public void fitIn() {
		foreach (GameObject ob in lookingFor) {
			Vector2 pos1 = new Vector2(ob.transform.position.x, ob.transform.position.y);
			Vector2 pos2 = new Vector2(transform.position.x, transform.position.y);
			float distance = Vector2.Distance(pos1, pos2);
			if (distance < maximumDistance)
				ob.transform.position = transform.position;
		}
	}

	public void setEnableTranslates(bool enable) {
		foreach (GameObject ob in lookingFor) {
			OnDragTranslate tr = ob.GetComponent<OnDragTranslate>();
			if (tr != null)
				tr.enabled = enable;
		}
	}
}
