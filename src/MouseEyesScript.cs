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
        Vector3 mposDiv = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 posDiv = Vector3.Normalize(new Vector3(mposDiv.x - anchor.x, mposDiv.y - anchor.y, 0));
        // Same cursor-following as the dog eyes but with a radius of 7 units.
        _tran.position = new Vector3(anchor.x + posDiv.x * 7, anchor.y + posDiv.y * 7, anchor.z);
    }
}
