/*
 * Eases a piece toward its grid cell and, for type 1, highlights the cells a chess knight could
 * reach. Setting X or Y flags a change, and the next fixed step recomputes the highlights through
 * the assigned FieldManager. That manager must be set before the first change on a type-1 piece.
 * One grid unit maps to 236 world units.
 */
using UnityEngine;

public class FieldObject : MonoBehaviour {

    [SerializeField]
    private int _type;
    private FieldManager _fieldManager;
    //horse
    private bool _positionUpdate = false;
    private int _x;
    private int _y;

    public int X
    {
        get { return _x; }
        set { _x = value; _positionUpdate = true; }
    }

    public int Y
    {
        get { return _y; }
        set { _y = value; _positionUpdate = true; }
    }

    public int Type
    {
        get { return _type; }
    }

    public FieldManager FieldManager
    {
        get { return _fieldManager; }
        set { _fieldManager = value; }
    }

    void FixedUpdate()
    {
        if (_positionUpdate)
        {
            _positionUpdate = false;
            if (_type == 1)
            {
                UpdatePossibilities();
            }
        }

        // X 2 and Y 1 target (472, 236, -2), and a step with deltaTime 0.02 closes 20 percent of
        // the remaining gap, so motion slows as the piece nears its cell.
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, Vector3.zero + new Vector3(_x * 236, _y * 236, -2), Time.deltaTime * 10);
    }

    void UpdatePossibilities()
    {
        if (_type == 1)
        {
            // Clearing first removes the previous position's targets before the eight L-shaped
            // offsets (±2, ±1) and (±1, ±2) are tried.
            _fieldManager.DeHighLightAll();

            //Sector0 / Right/
            int newX = _x + 2;
            int newY = _y + 1;

            // Each target must lie within 0 to Width - 1 and 0 to Height - 1. From (0, 0), only
            // (2, 1) and (1, 2) pass on a board at least 3 wide and tall.
            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            newY = _y - 1;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height) 
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            //Sector1 /Bottom/
            newX = _x + 1;
            newY = _y + 2;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            newX = _x - 1;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            //Sector2 /Left/
            newX = _x - 2;
            newY = _y + 1;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            newY = _y - 1;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            //Sector3 /Top/
            newX = _x + 1;
            newY = _y - 2;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

            newX = _x - 1;

            if (newX >= 0 && newY >= 0 && newX < _fieldManager.Width && newY < _fieldManager.Height)
            {
                _fieldManager.HighLight(newX, newY, Color.blue);
            }

        }
    }
}
