/*
 * Pulses a tk2d sprite's alpha each physics step between 0 and multiply, following the absolute
 * cosine of time multiplied by speed.
 */
using UnityEngine;

public class AlphaJumping : MonoBehaviour {
    public tk2dSprite sprite;
    private float _alpha;
    public float multiply = 1.0f;
    public float speed = 1.0f;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
        _alpha = Mathf.Abs(Mathf.Cos(Time.fixedTime * speed)) * multiply;
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, _alpha);
        sprite.ForceBuild();
	}
}
