/*
 * Base for objects that react to a click. Start wraps the GameObject in a ClickableObject sized by
 * radiusModifier and calls onStart. Each frame, a left-button press over the object calls
 * onAction.
 */
using UnityEngine;

public abstract class ActivateItem : MonoBehaviour
{
    private ClickableObject _clickableObject = null;
    public float radiusModifier = -1f;

	// Use this for initialization
	void Start () {
        _clickableObject = new ClickableObject(gameObject);
        _clickableObject.SpriteRadius = radiusModifier;
        onStart();
	}
    public abstract void onAction();
    public abstract void onStart();
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetMouseButtonDown(0) && _clickableObject.hoverTest())
        {
            onAction();
        }
	}
}
