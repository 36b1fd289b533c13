/*
 * Makes a paintable region that takes a color when a brush is used on it and counts as done when
 * that color matches targetColor. Brush names carry the color index after their first five
 * characters, so "brush3" gives index 3. The sprite tint is redrawn in Update only when
 * _colorUpdate is set, and Update also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PaintPart : Container {
    private tk2dSprite _sprite;
    private int _currentColor;
    private bool _colorUpdate;
    public float radiusModifier = 1.0f;

    public int targetColor;

    /// <summary>
    /// Palette indexed by color number. The value -1 means no color and shows white.
    /// </summary>
    private Color[] _colors = new Color[] { Color.blue, 
            Color.green, 
            Color.red, 
            new Color(1.0f, 0.5f, 0.05f), 
            Color.yellow, 
            new Color(0.4f, 0.3f, 0.01f)};

	// Use this for initialization
	void Awake () {
        _sprite = gameObject.GetComponent<tk2dSprite>();
        _currentColor = targetColor;
        _colorUpdate = true;
	}

    public override void Update()
    {
        // Clamps targetColor into the palette range 0 to 5.
        if (targetColor < 0)
        {
            targetColor = 0;
        }
        if (targetColor >= _colors.Length)
        {
            targetColor = _colors.Length - 1;
        }
        if (_colorUpdate)
        {
            _colorUpdate = false;
            if (_currentColor == -1)
            {
                _sprite.color = Color.white;
            }
            else
                _sprite.color = _colors[_currentColor];
            _sprite.ForceBuild();
        }
    }

    public override bool canPutInObject(GameObject o)
    {
        return false;
    }

    public override bool canUseOnObject(GameObject o)
    {
        // Only brush objects can paint, and canPutInObject refuses every object.
        if (o.name.StartsWith("brush"))
        {
            return true;
        }
        return false;
    }
    public override void useOnGameObject(GameObject o)
    {
        // Parses every character after the first five as the color index. A name without a number
        // there makes int.Parse throw.
        int target = int.Parse(o.name.Substring(5));

        _colorUpdate = true;
        _currentColor = target;
    }

    public override void secUpdate()
    {
    }
    public int CurrentColor
    {
        get
        {
            return _currentColor;
        }
        set
        {
            _colorUpdate = true;
            _currentColor = value;
        }
    }

    public bool isDone()
    {
        return CurrentColor == targetColor;
    }

    /// <summary>
    /// Setting -1 through the property marks the sprite for a white redraw on the next Update.
    /// </summary>
    public void ClearColor()
    {
        CurrentColor = -1;
    }
}
