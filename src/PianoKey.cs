/*
 * Animates one piano key that dips when pressed and reports its note to PianoLogic. Press sets a
 * pressure of 3, which FixedUpdate drains by 0.1 each step, and the key's downward offset follows
 * that pressure.
 */
using UnityEngine;

public class PianoKey : MonoBehaviour {
    public string note = string.Empty;

    private float _pressPressure = 0.0f;
    private Vector3 _initPosition;
    public PianoLogic pianoLogic;

	// Use this for initialization
	void Start () {
        _initPosition = transform.localPosition;
	}
	
	void FixedUpdate () {
        if (_pressPressure > 0.0f) {
            _pressPressure -= 0.1f;
        }
        transform.localPosition = Vector3.Lerp(_initPosition, new Vector3(_initPosition.x, _initPosition.y - _pressPressure*80.0f, _initPosition.z), Time.deltaTime * 4.0f);
	}
    public void Press()
    {
        // Presses are ignored until pressure falls below 1, so a held key repeats about every 21
        // steps (3 minus 21 times 0.1 is 0.9).
        if(_pressPressure < 1.0f){
            _pressPressure = 3.0f;
            if (pianoLogic != null)
            {
                pianoLogic.AppendNote(note);
                if (audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                {
                    audio.Play();
                }
            }
        }
    }
}
