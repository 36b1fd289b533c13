/*
 * Shows one coloured letter that fades in once made visible. Start registers it with XTextManager,
 * which picks its colour.
 */
using UnityEngine;

public class XChar : MonoBehaviour {
	tk2dTextMesh _text;

	public bool visible {
		get {
			return _visible;
		}
		set {
			_visible = value;
		}
	}

	Color _color;

	public tk2dTextMesh text {
		get {
			return _text;
		}
	}

	public Color color {
		get {
			return _color;
		}
		set {
			_color = value;
			// Setting a colour hides the letter by zeroing alpha.
			_text.color = new Color(_color.r, _color.g, _color.b, 0);
			_text.ForceBuild();
		}
	}

	bool _visible = false;
	// Use this for initialization
	void Start () {
		_text = GetComponent<tk2dTextMesh>();
		MonoSingleton<XTextManager>.GetInstance().GetColor(this);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (_visible) {
			// Raises alpha by 0.01 per fixed step until it passes 0.99, about 100 steps.
			if (_text.color.a < 0.99f) {
				_text.color = new Color(_color.r, _color.g, _color.b, _text.color.a + 0.01f);
				_text.ForceBuild();
			}
		}
	}
}
