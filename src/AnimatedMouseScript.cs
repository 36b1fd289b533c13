/*
 * Animates a character built from five child parts: each fixed step the children's renderers copy
 * the parent's renderer state. While the parent is visible, the two hands swing in opposite
 * directions and the tail wags in step with them. swingStep and swingingForward are the only state
 * kept between steps, so the motion is a plain back-and-forth counter.
 */
using UnityEngine;

public class AnimatedMouseScript : MonoBehaviour {
    private GameObject _leftHand;
    private GameObject _rightHand;
    private GameObject _eyesW;
    private GameObject _eyesB;
    private GameObject _tail;
    private float swingStep = 0;
    private bool swingingForward = false;
	// Use this for initialization
	void Start () {
        // Parts are taken by child index, so the hierarchy order must stay as is: 0 and 3 are
        // eyes, 1 the right hand, 2 the left hand and 4 the tail.
        _eyesB = gameObject.transform.GetChild(0).gameObject;
        _eyesW = gameObject.transform.GetChild(3).gameObject;
        _tail = gameObject.transform.GetChild(4).gameObject;
        _leftHand = gameObject.transform.GetChild(2).gameObject;
        _rightHand = gameObject.transform.GetChild(1).gameObject;
	}

    void FixedUpdate() {
        if (gameObject.renderer.enabled) {
            _leftHand.renderer.enabled = true;
            _rightHand.renderer.enabled = true;
            _eyesW.renderer.enabled = true;
            _eyesB.renderer.enabled = true;
            _tail.renderer.enabled = true;
            // swingStep counts steps, not degrees: it runs from -2 up to 11 and back, so each
            // swing is about 13 steps of 5 degrees on the hands.
            if (swingingForward) {
                // Rotations add up on the transforms. Starting at 0 and going backward first, the
                // left hand turns -10 degrees, then +65, then -65, so it swings between -10 and
                // +55 of its start angle.
                this.swingStep++;
                _leftHand.transform.Rotate(new Vector3(0, 0, 5));
                _rightHand.transform.Rotate(new Vector3(0, 0, -5));
                _tail.transform.Rotate(new Vector3(0, 0, 2));
                if (swingStep > 10) {
                    swingingForward = !swingingForward;
                }
            } else {
                this.swingStep--;
                _leftHand.transform.Rotate(new Vector3(0, 0, -5));
                _tail.transform.Rotate(new Vector3(0, 0, -2));
                _rightHand.transform.Rotate(new Vector3(0, 0, 5));
                if (swingStep < -1) {
                    swingingForward = !swingingForward;
                }
            }
        } else {
            // A hidden parent hides every part too, and the swing pauses and resumes from the same
            // step.
            _leftHand.renderer.enabled = false;
            _rightHand.renderer.enabled = false;
            _eyesW.renderer.enabled = false;
            _eyesB.renderer.enabled = false;
            _tail.renderer.enabled = false;
        }
    }
}
