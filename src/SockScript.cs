/*
 * Holds one sock's coloured background and two colliders. Start clears the colour until a
 * controller sets one, and DisableColliders(true) turns both colliders off.
 */
using UnityEngine;

public class SockScript : MonoBehaviour {
    public tk2dSprite        Background;
    public CapsuleCollider  collider0;
    public CapsuleCollider  collider1;

    public bool moveable = true;

	Color _color = Color.red;

	public void DisableColliders(bool matched)
	{
		collider0.enabled = !matched;
		collider1.enabled = !matched;
	}
	
	public void SetColor(Color color)
	{
		_color = color;
		Background.color = _color;
	}

	// Use this for initialization
	void Start () {
        SetColor(Color.clear);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
