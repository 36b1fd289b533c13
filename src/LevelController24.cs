/*
 * Runs a box-filling minigame shown by a pair of controllers. The main controller periodically
 * spawns a left or right truck copy carrying a random object. Each controller shows the object its
 * box currently wants. When Object24 drops a matching item, IsCurrentObject closes the box, counts
 * it and sets currentObject to -1, and after a 25-step pause FixedUpdate picks a new wanted
 * object. After boxToFillUp matches the controller is finished. The main controller reveals the
 * unlock object once its partner is finished too, and then fades the traffic sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController24 : MonoBehaviour {
    public bool isMainController = false;
    public LevelController24 secondController;
    public AudioSource traficSound;

    public GameObject truckLeft;
    public GameObject truckRight;

    public GameObject box;
    public GameObject ObjectToUnlockUponFinish;
    
    public List<GameObject> possibleObjects = new List<GameObject>();
    public tk2dTextMesh      textMesh;
    public tk2dSprite        boxIcon;
    public tk2dSprite        boxClosed;
    public tk2dSprite        boxOpened;

    int truckSendDelay = 50;
    int truckSendTimer;

	int newObjectTypeDelay = 0;

    public string[] sprites = new string[0];

    public int currentObject;

    public int boxToFilled = 0;
	public int boxToFillUp = 10;
    bool _finished = false;

    public bool Finished
    {
        get { return _finished; }
    }

	// Use this for initialization
	void Start () {
        textMesh.text = box.name + "\n" + (boxToFilled + 1) + "/" + boxToFillUp;
		textMesh.ForceBuild();
        currentObject = UnityEngine.Random.Range(0,possibleObjects.Count);
        boxIcon.SetSprite(possibleObjects[currentObject].GetComponent<tk2dSprite>().spriteId);
	}
	
	void FixedUpdate () {
        // The main controller keeps counting until its partner is also finished, so trucks keep
        // arriving for the other box.
        if (!_finished || (isMainController && !secondController.Finished))
        {
            truckSendTimer --;
        }
        // Only the main controller spawns. The timer starts at 0, so the first truck leaves on the
        // first step. Values 51..99 send the left truck and 0..50 the right, so right wins 51
        // times in 100.
        if (truckSendTimer <= 0 && isMainController)
        {
            truckSendTimer = truckSendDelay;
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                SendTruck(truckLeft, UnityEngine.Random.Range(0, possibleObjects.Count));
            }
            else
            {
                SendTruck(truckRight, UnityEngine.Random.Range(0, possibleObjects.Count));
            }
        }

        // -1 marks the pause after a match. When newObjectTypeDelay runs out, a new object is
        // drawn, the box reopens and the count is redrawn, so "4/10" appears after three fills.
        if (currentObject == -1)
        {
            newObjectTypeDelay--;
            if (newObjectTypeDelay <= 0)
            {
                currentObject = UnityEngine.Random.Range(0, possibleObjects.Count);
                boxIcon.SetSprite(possibleObjects[currentObject].GetComponent<tk2dSprite>().spriteId);
                boxClosed.gameObject.SetActive(false);
                boxOpened.gameObject.SetActive(true);
                textMesh.text = box.name + "\n" + (boxToFilled + 1) + "/" + boxToFillUp;
				textMesh.ForceBuild();
                // A finished box is hidden only when this pause ends, so the last closed box stays
                // visible for 25 steps.
                if (_finished)
                {
					box.SetActive(false);
				}
            }
        }

        if (_finished && isMainController)
        {
            if (secondController.Finished)
            {
                ObjectToUnlockUponFinish.SetActive(true);
            }
        }
        if (ObjectToUnlockUponFinish.activeInHierarchy)
        {
            if (traficSound != null)
            {
                traficSound.volume -= 0.01f;
            }
        }
	}

    void SendTruck(GameObject prefab, int ObjectID)
    {
        GameObject go = (GameObject)GameObject.Instantiate(prefab);
        go.SetActive(true);
        // The truck copy must have a child under Content named exactly like the chosen object.
        go.transform.FindChild("Content").FindChild(possibleObjects[ObjectID].name).gameObject.SetActive(true);
        go.animation.Play();
    }

    public bool IsCurrentObject(string name)
    {
        if (currentObject == -1)
            return false;

        if (possibleObjects[currentObject].name.Equals(name))
        {
            closeAndSendAwayBox();
            currentObject = -1;
            return true;
        }
        return false;
    }

    void closeAndSendAwayBox()
    {
        boxClosed.gameObject.SetActive(true);
        boxOpened.gameObject.SetActive(false);
        if (audio != null)
        if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
            audio.Play();
        box.animation.Play();
		boxToFilled ++;
        // With the default boxToFillUp of 10, the tenth match sets finished.
        if (boxToFilled >= boxToFillUp)
        {
            _finished = true;
        }
		newObjectTypeDelay = 25;
    }
}
