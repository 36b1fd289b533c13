using UnityEngine;

public class Gyro : MonoBehaviour {
	ScreenOrientation orientationOnEnable;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// This result is always replaced by true on the next line, so the renderers end up
		// disabled.
		bool hidden = ((orientationOnEnable != Screen.orientation) ? true : false);
		hidden = true;
		this.renderer.enabled = !hidden;
		foreach (Renderer rend in GetComponentsInChildren<Renderer>()) {
			rend.enabled = !hidden; 
		}

	}

	/// <summary>
	/// Runs the step right away so the renderers are hidden on the same frame the component is
	/// enabled.
	/// </summary>
	void OnEnable() {
		orientationOnEnable = Screen.orientation;
		FixedUpdate();
	}

	void OnDisable() {

	}
}
