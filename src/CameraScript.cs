/*
 * Stores this object's tk2dCamera in a static field at start and exposes two static zoom request
 * flags.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    static tk2dCamera _cam = null;

    private float defaultSize = 981.29f;

    public static bool maxZoomRequest = false;
    public static bool maxUnZoomRequest = false;

    void Start()
    {
        _cam = this.GetComponent<tk2dCamera>();
    }

    void FixedUpdate()
    {
    }
}
