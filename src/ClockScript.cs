/*
 * Drives a clickable clock face that advances its needle one hour per click, keeping the hour from
 * 0 to 11. A click counts when the mouse button is released after being held over the clock. A
 * clock wired with c0 and c1 also acts as the checker. Each physics step it writes 3 to the
 * "clocks" level data when all three clocks show their target times, and 0 otherwise.
 */
using UnityEngine;

public class ClockScript : MonoBehaviour {
    public Transform NeedleTransform;
    public int reqValue0;
    public string reqName0;
    public string modName;
    public int TargetTime;
    private ClickableObject _clickableObject;
    /// <summary>
    /// Degrees per hour: 360 divided by 12.
    /// </summary>
    private float _eulerClockStep = 30.0f;
    private bool _mouseDown;

    private int _currentTime;
    public int CurrentTime {
        get {
            return _currentTime;
        }
    }
    public ClockScript c0;
    public ClockScript c1;

    // Use this for initialization
	void Start () {
        _clickableObject = new ClickableObject(gameObject);
        if (TargetTime >= 12 || TargetTime < 0)
        {
            Debug.LogError("Wrong clockscript setup, the target time shouldn't exceed 12 or be below 0.");
        }
    }

    void Update()
    {
    }
	
	void FixedUpdate () {
        if (Input.GetMouseButton(0))
        {
            if (_clickableObject.hoverTest())
            {
                _mouseDown = true;
            }
            else
            {
                _mouseDown = false;
            }
        }
        else
        {
            // Moving off the clock while holding clears _mouseDown, so only a release that follows
            // a hold over the clock advances it.
            if (_mouseDown)
            {
                ClockUp();
            }
            _mouseDown = false;
        }

        if (c0 != null)
        {
            if (_currentTime == TargetTime)
            {
                if (c0.CurrentTime == c0.TargetTime && c1.CurrentTime == c1.TargetTime)
                {
                    LevelHandler.getHandler().appendData("clocks", 3);
                }
                else
                {
                    LevelHandler.getHandler().appendData("clocks", 0);
                }
            }
            else
            {
                LevelHandler.getHandler().appendData("clocks", 0);
            }
        }
	}
    private void ClockUp()
    {
        Vector3 needleAngles = NeedleTransform.localEulerAngles;
        // A negative z turns the needle clockwise by one 30-degree step from its current angle.
        needleAngles += new Vector3(0.0f, 0.0f, -_eulerClockStep);
        if (audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
        {
            audio.Play();
        }
        _currentTime++;
        // For example, at 11 a click gives 12, which wraps to 0.
        if (_currentTime >= 12)
            _currentTime -= 12;
        NeedleTransform.localRotation = Quaternion.identity;
        NeedleTransform.localEulerAngles = needleAngles;
    }
}
