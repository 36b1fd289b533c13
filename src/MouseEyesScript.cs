/*
 * Keeps an eye sprite 7 units from its start point, pointing toward the mouse cursor in the x-y
 * plane.
 */
using UnityEngine;

public class MouseEyesScript : MonoBehaviour
{
    Vector3 anchor;
    Transform _tran;
    // Use this for initialization
    void Start()
    {
        this._tran = this.gameObject.transform;
        this.anchor = this.gameObject.transform.position;
    }

    void Update()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A cursor directly on the anchor gives a zero direction, which leaves the eye at the
        // anchor.
        Vector3 dir = Vector3.Normalize(new Vector3(mousePos.x - anchor.x, mousePos.y - anchor.y, 0));
        _tran.position = new Vector3(anchor.x + dir.x * 7, anchor.y + dir.y * 7, anchor.z);
    }
}
