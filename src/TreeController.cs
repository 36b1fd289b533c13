/*
 * Locks a puzzle once every TreeNode holds an item: it writes modValue into modName, snaps the
 * items and disables dragging and itself.
 */
using UnityEngine;

public class TreeController : MonoBehaviour {
	public TreeNode[] nodes;
	public int modValue;
	public string modName;
	public GameObject disableOnObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		foreach (TreeNode t in nodes)
			t.setEnableTranslates(!disableOnObject.activeInHierarchy);
		foreach (TreeNode t in nodes)
			if (!t.isIn) return;
		LevelHandler.getHandler().appendData(modName, modValue);
		foreach (TreeNode t in nodes) {
			t.fitIn();
			t.setEnableTranslates(false);
		}
		enabled = false;
	}
}
