/*
 * Each late frame, puts this object at its starting local position plus an offset of 25 times
 * factor toward the mouse, taking only the x and y of the world-space direction from the object to
 * the cursor.
 */
using UnityEngine;

public class BigEyes : MonoBehaviour {

    Vector3 anchor;
    Vector3 startLocalPosition;
    Transform _tran;
    GameObject parent;
    public float factor = 1.0f;

    void Start()
    {
        _tran = this.gameObject.transform;
        parent = _tran.parent.gameObject;
        startLocalPosition = this.gameObject.transform.localPosition;
    }

    void LateUpdate()
    {
        anchor = new Vector3(startLocalPosition.x, startLocalPosition.y, startLocalPosition.z);

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector3 dir = Vector3.Normalize(new Vector3(pos.x - _tran.position.x, pos.y - _tran.position.y, 0));

        _tran.localPosition = new Vector3(anchor.x + dir.x * 25 * factor, anchor.y + dir.y * 25 * factor, anchor.z);

    }
}
