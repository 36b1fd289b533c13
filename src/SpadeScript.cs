/*
 * While the spade sprite holds no child, picks up the first clay piece that is still enabled and
 * within 100 units. It attaches that piece to the sprite and plays the pickup animation.
 */
using UnityEngine;

public class SpadeScript : MonoBehaviour
{
    public GameObject[] clay;
    public Nastroj nastroj;
    public Transform SpadeSprite;

    private bool _hasClay
    {
        get {
            // Having any child counts as carrying clay, so only one piece is held at a time.
            return SpadeSprite.childCount > 0;
        }
    }

	// Use this for initialization
	void Start () 
	{
	
	}
	
	void FixedUpdate () 
	{
        if(!_hasClay)
        {
            foreach (GameObject g in clay)
            {
                ClayScript cs = g.GetComponent<ClayScript>();
                if (cs.enabled && Vector3.Distance(g.transform.position, SpadeSprite.position) < 100.0f)
                {
                    g.transform.parent = SpadeSprite;
                    g.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1.0f);
                    this.gameObject.animation.Play("SpadeAnim2");
                    if(audio != null && AudioHandler.GetInstance().SoundOn) {
                        audio.Play();
                    }
                    break;
                }
            }
        }
	}
}
