/*
 * Turns a grid cell into a click target: a press then release while hovering reports the cell to
 * fieldManager.ClickedOn, and moving off the cell cancels the press.
 */
using UnityEngine;

public class FieldScript : MonoBehaviour {
    private ClickableObject _clickableObject;
    private int _x;
    private int _y;
    private bool _mouseDown=false;
    public FieldManager fieldManager;
    private int updateTimer = 10;


    public int X
    {
        get { return _x; }
        set { _x = value; }
    }

    public int Y
    {
        get { return _y; }
        set { _y = value; }
    }
    void Start()
    {
        _clickableObject = new ClickableObject(this.gameObject);
    }

    void FixedUpdate()
    {
        updateTimer--;
        if (updateTimer <= 0)
        {
            // The left operand is read before the inner assignment, so the new value is the old
            // value (zero or below) plus 0 or 1. It never exceeds 1, so after the first ten steps
            // the hover check runs on every fixed step.
            updateTimer += updateTimer = UnityEngine.Random.Range(0, 2);
            if (_clickableObject.hoverTest())
            {
                if (Input.GetMouseButton(0))
                {
                    _mouseDown = true;
                }
                else
                {
                    if (_mouseDown)
                    {
                        fieldManager.ClickedOn(this);
                        _mouseDown = false;
                    }
                }
            }
            else
            {
                _mouseDown = false;
            }
        }
    }
}
