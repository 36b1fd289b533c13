using UnityEngine;

public class Gyro : MonoBehaviour {
	ScreenOrientation onEnabled;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// This result is always replaced by true on the next line, so the renderers end up
		// disabled.
		bool visible = ((onEnabled != Screen.orientation) ? true : false);
		visible = true;
		this.renderer.enabled = !visible;
		foreach (Renderer rend in GetComponentsInChildren<Renderer>()) {
			rend.enabled = !visible; 
		}

	}

	/// <summary>
	/// Runs the step right away so the renderers are hidden on the same frame the component is
	/// enabled.
	/// </summary>
	void OnEnable() {
		onEnabled = Screen.orientation;
		FixedUpdate();
	}

	void OnDisable() {

	}
}
