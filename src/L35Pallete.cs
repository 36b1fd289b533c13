/*
 * Runs a light puzzle where each palette registers with ImageScript at start and reads the level
 * values "light" plus each index in pointers. A value of 1 flips the palette's state and asks
 * ImageScript to write that light back to 0 on its next fixed step. Every five steps ImageScript
 * checks whether all palettes are turned, then records "cheese", shows the cheese object and
 * disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageScript : MonoBehaviour
{

    private List<L35Pallete> _list = new List<L35Pallete>();
    public List<L35Pallete> List { get { return _list; } }

    private LevelHandler _levelHandler;
    private int _updateTimer = 5;

    public GameObject cheese;

    /// <summary>
    /// There are five slots indexed by light number, so ForceOff accepts only 0 to 4.
    /// </summary>
    private bool[] _offForce = new bool[5];

    void Start()
    {
        _levelHandler = LevelHandler.getHandler();
    }

    void FixedUpdate()
    {
        for (int i = 0; i < 5; i++)
        {
            if (_offForce[i])
            {
                _levelHandler.appendData("light" + i, 0);
                _offForce[i] = false;
            }
        }

        _updateTimer--;
        if (_updateTimer <= 0)
        {
            _updateTimer = 5;
            CheckForFinish();
        }
    }

    public void ForceOff(int i)
    {
        _offForce[i] = true;
    }

    void CheckForFinish()
    {
        // It returns on the first unturned palette, and an empty list counts as finished.
        foreach (L35Pallete x in _list)
        {
            if (!x.TurnValue)
            {
                return;
            }
        }

        _levelHandler.appendData("cheese", 1);
        cheese.SetActive(true);
        // Disabling stops further checks, so "cheese" is recorded once.
        this.enabled = false;
    }
}

public class L35Pallete : MonoBehaviour {

    public int[] pointers;

    private bool _turnValue = false;
    public bool TurnValue { get { return _turnValue; } set { _turnValue = value; } }

    private LevelHandler _levelHandler;

    public ImageScript imageScript;

	// Use this for initialization
	void Start () {
        _levelHandler = LevelHandler.getHandler();
        imageScript.List.Add(this);
	}
	
	void FixedUpdate () {
        for (int i = 0; i < pointers.Length; i++)
        {
            if (_levelHandler.getLevelData("light" + pointers[i]) == 1)
            {
                _turnValue = !_turnValue;
                imageScript.ForceOff(pointers[i]);
            }
        }

        // A turned palette eases toward one rotation at deltaTime / 9, and an unturned one eases
        // back toward another at the faster deltaTime times 3.
        if (_turnValue)
        {
            this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, new Quaternion(0, 1, 0, 90), Time.deltaTime / 9);
        }
        else
        {
            this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, new Quaternion(0, 1, 0, 0.1f), Time.deltaTime * 3);
        }
	}
}
