/*
 * Checks piano key presses against a target note sequence and toggles a zoom animation through a
 * book. While the mouse is held, a raycast finds key colliders, whose parent PianoKey presses
 * itself and calls AppendNote. It also finds book colliders, which flip the zoom once per hold.
 * AppendNote extends the matched prefix or clears it, and a 2.8-second gap with no note also
 * clears it. When the full sequence is played, the piano is swapped for its opened version and the
 * script turns off.
 */
using UnityEngine;

public class PianoLogic : MonoBehaviour {
    public AnimationController sceneAnimControl;
    public GameObject closedPiano;
    public GameObject openedPiano;
    public GameObject notePrefab;
    private bool _zoomedIn;
    private bool _bookHeld;

    /// <summary>
    /// AppendNote indexes this array by the character length of the matched string, so entries line
    /// up only when each note is one character.
    /// </summary>
    public string[] sequence = new string[6];
    private float _noteTimeDistance = 2.8f;
    private string _currentSequence = string.Empty;
    private float _currentNoteTimeDistance = 2.8f;

	// Use this for initialization
	void Start () {
	}
    void FixedUpdate () {
        // The countdown restarts on each note, and reaching zero forgets the partial sequence.
        _currentNoteTimeDistance -= Time.fixedDeltaTime;
        if (_currentNoteTimeDistance <= 0.0f)
        {
            _currentSequence = string.Empty;
            _currentNoteTimeDistance = _noteTimeDistance;
        }
		if(Input.GetMouseButton(0))
		{
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 10000))
            {
                GameObject hitObject = hit.collider.gameObject;
                if (hitObject.name.StartsWith("Key"))
                {

                    // Key colliders are children of the object that carries PianoKey.
                    hitObject = hitObject.transform.parent.gameObject;
                    if (hitObject != null)
                    {
                        PianoKey pianoKey = hitObject.GetComponent<PianoKey>();
                        if (pianoKey == null)
                        {
                            Debug.LogError("Missing PianoKey script on game object: " + hitObject.name);
                            // Returning here skips the book check for this step.
                            return;
                        }
                        pianoKey.Press();
                    }
                }
                // This tests the parent now, because `hitObject` may already have been replaced
                // in the key branch above.
                if (hitObject.name.StartsWith("Book") && !_bookHeld)
                {
                    _bookHeld = true;
                    hitObject = hitObject.transform.parent.gameObject;
                    if (hitObject != null)
                    {
                        // Pressing the book switches the zoom once until the button is released.
                        if (_zoomedIn)
                        {
                            sceneAnimControl.resumeAnimation();
                            _zoomedIn = false;
                        }
                        else
                        {
                            sceneAnimControl.GetAnimation().Play();
                            _zoomedIn = true;
                        }
                    }
                }
            }

		}
		else
		{
			_bookHeld = false;
		}
	}
    public void AppendNote(string s)
    {
        Debug.Log(_currentSequence + " + " + s + " : " + _currentNoteTimeDistance);
        _currentNoteTimeDistance = _noteTimeDistance;
        // For example, with "C" already matched, a played "E" is compared with sequence[1]. A
        // wrong note clears the match rather than starting a new one with that note.
        if (sequence[_currentSequence.Length] == s)
        {
            _currentSequence += s;
            GameObject note = (GameObject)Instantiate(notePrefab);
            note.SetActive(true);
            tk2dSprite noteSprite = note.GetComponent<tk2dSprite>();
            // Picks one of three note sprites: "n", "n1" or "n2".
            int val = Random.Range(0, 3);
            if (val == 0)
            {
                noteSprite.SetSprite(noteSprite.GetSpriteIdByName("n"));
            }
            else
            {
                noteSprite.SetSprite(noteSprite.GetSpriteIdByName("n" + val));
            }
            note.animation.Play();
            TestCompletization();
        }else
        {
            _currentSequence = string.Empty;
           
        }
    }
    private void TestCompletization()
    {
        // Joins the target notes; for example, six one-letter notes form a six-character string.
        string seq = string.Empty;
        foreach (string s in sequence)
        {
            seq += s;
        }
        if (seq == _currentSequence)
        {
            closedPiano.SetActive(false);
            openedPiano.SetActive(true);
            // Resumes the zoom animation if it was paused.
            if (sceneAnimControl.paused)
            {
                sceneAnimControl.resumeAnimation();
            }
            // Disabling stops key and book handling.
            enabled = false;
        }
    }
}
