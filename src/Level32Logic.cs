/*
 * Runs a timed copy-the-picture round. Each picture is shown in color on imageTV and as an empty
 * copy on imagePaint, whose PartManager is kept for checking. A countdown from 5 runs while the
 * interface controls are hidden. Near its end, the paper slides in and the scene switches to
 * painting. Once the copy is completed, the paper is pinned to the wall, the next picture loads
 * and the countdown restarts. After the last picture, the cheese appears and the timer hides.
 */
using UnityEngine;

public class Level32Logic : MonoBehaviour {
    public GameObject[] pictures;
    public GameObject imageTV;
    public GameObject imagePaint;
    public GameObject scene1;
    public GameObject scene2;
    public GameObject paper;
    public GameObject cheese;
    public AudioSource warningSound;
    public AudioSource cheerSound;
    public tk2dTextMesh timer;
    public int currentImage;
    /// <summary>
    /// Countdown in seconds. It drops at 0.85 of real time, so 5 lasts about 5.9 real seconds.
    /// </summary>
    private float _delay = 5.0f;

    private PartManager _pm;

	// Use this for initialization
	void Start () {
        UpdateImage(imageTV, true);
        UpdateImage(imagePaint, false);
	}
	
	void FixedUpdate () {
        if (!MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible)
        {
            _delay -= Time.fixedDeltaTime * 0.85f;
        }
        // Below 1.5 the paper animation runs, frozen at speed 0 while the UI controls are visible.
        // Play is called each step while the delay is still above 1.0.
        if (_delay <= 1.5f)
        {
            if (!MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible)
            {
                paper.animation["PaperAnimIn"].speed = 1.0f;
            }
            else
            {
                paper.animation["PaperAnimIn"].speed = 0.0f;
            }
            if (_delay > 1.0f)
            {
                paper.animation.Play();
            }
            // At 0.5 and below, the view switches to scene2 and stays there until the copy is
            // complete, while _delay keeps falling.
            if (_delay <= 0.5f)
            {
                if (scene1.activeInHierarchy == true)
                {
                    scene1.SetActive(false);
                }
                if (scene2.activeInHierarchy == false)
                {
                    scene2.SetActive(true);
                }
                if (_pm != null)
                {
                    if (_pm.Completed())
                    {
                        // empty is cleared on the finished copy before UpdateImage replaces _pm
                        // with the new picture's manager.
                        _pm.empty = false;
                        PinPaperToWall();
                        RenewPaper();
                        scene1.SetActive(true);
                        scene2.SetActive(false);
                        currentImage++;
                        UpdateImage(imageTV, true);
                        UpdateImage(imagePaint, false);
                        _delay = 5.0f;
                    }
                }
            }
        }
        // The cast truncates toward zero, so the timer shows 0 until _delay reaches -1 and then
        // stops changing.
        if ((int)_delay >= 0)
        {
            timer.text = string.Empty + (int)_delay;
            timer.ForceBuild();
        }
	}
    private void UpdateImage(GameObject Image, bool withColor)
    {
        // Removes the previous picture, the holder's first child.
        if (Image.transform.childCount > 0 && Image.transform.GetChild(0) != null)
        {
            Destroy(Image.transform.GetChild(0).gameObject);
        }
        // Past the last picture, no copy is made, the cheese appears and the timer hides.
        if (pictures.Length <= currentImage)
        {
            cheese.SetActive(true);
            timer.gameObject.SetActive(false);
        }
        else
        {

            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
            {
                warningSound.Play();
                // cheerSound marks a finished picture, so it is skipped for the first one. Both
                // UpdateImage calls per picture play these sounds.
                if (currentImage != 0)
                {
                    cheerSound.Play();
                }
            }

            GameObject o = (GameObject)Instantiate(pictures[currentImage]);
            o.transform.parent = Image.transform;
            o.transform.localPosition = Vector3.zero;
            o.transform.localScale = pictures[currentImage].transform.localScale;
            if (!withColor)
            {
                // Only the uncolored copy is checked. Its "Parts" child's PartManager is marked
                // empty, with emptyRate set to the picture index.
                _pm = o.transform.FindChild("Parts").gameObject.GetComponent<PartManager>();
                _pm.empty = true;
                _pm.emptyRate = currentImage;
            }
        }

        // Disabling stops FixedUpdate once no pictures remain.
        if (pictures.Length == currentImage)
        {
            enabled = false;
            return;
        }
    }

    private void PinPaperToWall()
    {
        GameObject o = (GameObject)Instantiate(paper);
        // Each pinned copy sits 300 units further right. For example, the second picture
        // (currentImage 1) lands at x = 717.973.
        o.transform.position = new Vector3(417.973f + 300 * currentImage, 1465, -1);
        o.transform.localScale = Vector3.one;
        o.transform.rotation = Quaternion.identity;
    }

    private void RenewPaper()
    {
        // Puts the paper back in its starting pose for the next slide-in.
        paper.transform.localPosition = new Vector3(1628, 851, -1);
        paper.transform.localScale = Vector3.one;
        paper.transform.rotation = Quaternion.identity;
        paper.transform.localEulerAngles = new Vector3(0, 0, 354); 
    }
}
