/*
 * Runs a timed sock-matching level as a state machine held in _currentState. Start spawns
 * PairAmounts pairs with distinct colours out of nine. The picking states slide the current pair's
 * two socks toward a gather point while an arrow follows them. Idle then counts down, shows the
 * wanted colour, pulses a red display under five seconds, and moves to the next unmatched pair
 * whenever the current one is matched. Running out of time fades to black, rebuilds every pair and
 * fades back into idle. Matching all pairs shows the cheese and eases the display to green.
 */
using UnityEngine;
using System.Collections.Generic;

public class lvl21Controller : MonoBehaviour {
    /// <summary>
    /// CurrentState returns these numbers, and SockPickScript compares them with idle.
    /// </summary>
    public enum state {animPickingFirst = 0,animPickingSecond,fadingIn,fadingOut,idle};
    
    public AudioSource warningSound;

    public GameObject PairPrefab;
	public GameObject Image;
    public GameObject Cheese;

    public ArrowScript Arrow;
    public Material Fade;
    public int PairAmounts = 5;

    public tk2dTextMesh timer;
    public tk2dSprite _display;

    public List<PairScript> Pairs = new List<PairScript>();
    SockScript _imageScript;

    float timeLeft = 48;

    public int PairsIn;
    public int CurrentMatchingPTR;
    int matchedAmount = 0;
    int _currentState = 0;
    bool finished = false;

	/// <summary>
	/// One flag per colour; GetRandomFreeColor needs at least one still false, so PairAmounts must
	/// not exceed nine.
	/// </summary>
	public bool[] ColorTaken = new bool[9];

    public int CurrentState
    {
        get
        {
            return _currentState;
        }
    }

	// Use this for initialization
	void Start () {
        // Pairs get Z_INDEX 1..PairAmounts in spawn order.
        for(int i = 0; i < PairAmounts; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(PairPrefab);

            PairScript ps = go.GetComponent<PairScript>();
            ps.CurrentColorPTR = GetRandomFreeColor();
            Pairs.Add(ps);

            PairsIn++;
            ps.Z_INDEX = PairsIn;
        }
        _currentState = (int)state.animPickingFirst;

		_imageScript  = Image.GetComponent<SockScript>();
	}

    void FixedUpdate()
    {
        if (_currentState == (int)state.animPickingFirst)
        {
            timer.gameObject.SetActive(true);
            Image.SetActive(true);
            // The cast truncates, so 47.9 seconds shows as 47.
            timer.text = "" + (int)timeLeft;
            timer.ForceBuild();

            // The countdown pauses while the interface controls are shown.
            if (!MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible)
            {
                timeLeft -= Time.deltaTime;
            }
            if (timeLeft <= 0)
            {
                _currentState = (int)state.fadingIn;
                return;
            }
            if (timeLeft <= 5)
            {
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                    if (warningSound != null)
                        if (!warningSound.isPlaying)
                            warningSound.Play();
            }
            // The reference image takes the colour of the pair being matched, looked up in that
            // pair's palette by its colour index.
            _imageScript.SetColor(Pairs[CurrentMatchingPTR]._colors[Pairs[CurrentMatchingPTR].CurrentColorPTR]);
            if (Pairs[CurrentMatchingPTR] != null && Pairs[CurrentMatchingPTR].SockOne != null)
            {
                // A zero BasePosition means the arrow's start is not set for this sock yet, so it
                // is taken once from the sock's position.
                if (Arrow.BasePosition == Vector3.zero)
                {
                    Arrow.BasePosition = Pairs[CurrentMatchingPTR].SockOne.transform.position;
                    Arrow.gameObject.SetActive(true);
                }
                Transform tr = Pairs[CurrentMatchingPTR].SockOne.transform;
                // The sock keeps its depth and closes a deltaTime share of the gap each step. At
                // 0.02 s that is 2%, so going from 1000 to under 200 units takes about 80 steps.
                Vector3 gatherPoint = new Vector3(1300, 1000, tr.position.z);
                if (Vector3.Distance(tr.position, gatherPoint) > 200)
                {
                    tr.position = Vector3.Lerp(tr.position, gatherPoint, Time.deltaTime);
                    Arrow.TargetPosition = tr;
                }
                else
                {
                    // Clearing BasePosition lets the second sock set its own arrow start.
                    _currentState = (int)state.animPickingSecond;
                    Arrow.BasePosition = Vector3.zero;
                }
            }
        }
        if (_currentState == (int)state.animPickingSecond)
        {
            if (Arrow.BasePosition == Vector3.zero)
            {
                Arrow.BasePosition = Pairs[CurrentMatchingPTR].SockTwo.transform.position;
            }
            
            Transform tr = Pairs[CurrentMatchingPTR].SockTwo.transform;
            Vector3 gatherPoint = new Vector3(1300, 1000, tr.position.z);
            // The second sock stops early if the pair is already matched.
            if (Vector3.Distance(tr.position, gatherPoint) > 200 && !Pairs[CurrentMatchingPTR].matched)
            {
                tr.position = Vector3.Lerp(tr.position, gatherPoint, Time.deltaTime);
                Arrow.TargetPosition = tr;
            }
            else
            {
                Arrow.BasePosition = Vector3.zero;
                Arrow.gameObject.SetActive(false);
                _currentState = (int)state.idle;
                // Idle always starts with 46 seconds, whatever the picking phase left.
                timeLeft = 46;
                Image.SetActive(true);
                timer.gameObject.SetActive(true);
            }
        }
        if (_currentState == (int)state.fadingIn)
        {
            // Alpha closes 1/15 of its gap to 1 each step: 0.067, 0.129 and so on, passing 0.95
            // after 44 steps.
            Fade.color = new Color(0.0f, 0.0f, 0.0f, Fade.color.a + (1.0f - Fade.color.a) / 15);
            if (Fade.color.a > 0.95f)
            {
                // Pairs are rebuilt while the screen is dark. The Start call inside ResetLevel
                // sets animPickingFirst, but the next line replaces it, so after the fade play
                // resumes in idle.
                ResetLevel();
                _currentState = (int)state.fadingOut;
                Image.SetActive(false);
                _display.color = new Color(1, 0, 0, 0);
                _display.ForceBuild();
                Fade.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            }
            return;
        }
        if (_currentState == (int)state.fadingOut)
        {
            // Alpha loses 1/30 of itself each step, so from 1 it drops under 0.05 after 89 steps.
            Fade.color = new Color(0.0f, 0.0f, 0.0f, Fade.color.a + (0.0f-Fade.color.a) / 30);
            if (Fade.color.a < 0.05f)
            {
                _currentState = (int)state.idle;
                Fade.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            }
            return;
        }
        if (_currentState == (int)state.idle)
        {
            if (finished)
            {
                _display.color = new Color(0.4f, 1, 0.4f, _display.color.a + (1.0f - _display.color.a) / 15.0f);
                _display.ForceBuild();
            }
            else
            {
                Image.SetActive(true);
                timer.text = "" + (int)timeLeft;
                timer.ForceBuild();
                if (!MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible)
                {
                    timeLeft -= Time.deltaTime;
                }
                if (timeLeft <= 5)
                {
                    // (int)(timeLeft*2) changes parity every half second. At 4.3 it gives 8, even,
                    // and alpha jumps halfway to 1; at 3.8 it gives 7, odd, and alpha fades by
                    // 1/15.
                    if (IsEven((int)(timeLeft * 2)))
                    {
                        _display.color = new Color(1, 0, 0, _display.color.a + (1.0f - _display.color.a) / 2);
                    }
                    else
                    {
                        _display.color = new Color(1, 0, 0, _display.color.a + (0.0f - _display.color.a) / 15.0f);
                    }
                }
                else
                {
                    _display.color = new Color(1, 0, 0, _display.color.a + (0.0f - _display.color.a) / 15.0f);
                }
                _display.ForceBuild();

                if (timeLeft <= 0)
                {
                    _currentState = (int)state.fadingIn;
                    return;
                }
                if (timeLeft <= 5)
                {
                    if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                        if (warningSound != null)
                            if (!warningSound.isPlaying)
                                warningSound.Play();
                }
                
                _imageScript.SetColor(Pairs[CurrentMatchingPTR]._colors[Pairs[CurrentMatchingPTR].CurrentColorPTR]);

                // After counting, the pointer moves to the first unmatched pair so the same pair
                // is not counted on the next step. Reaching PairAmounts sets finished, which
                // switches idle to the green display.
                if (Pairs[CurrentMatchingPTR].matched)
                {
                    matchedAmount++;
                    if (matchedAmount == PairAmounts)
                    {
						Cheese.SetActive(true);
						Image.SetActive(false);
						timer.gameObject.SetActive(false);
                        finished = true;
                    }
                    else
                    {
                        CurrentMatchingPTR = GetFirstUnmatchedPairID();
                    }
                }
            }
            return;
        }
    }

    /// <summary>
    /// Destroys both socks and the object of every pair, resets the counters, colour flags and the
    /// 46-second timer, then reruns Start to spawn a fresh set.
    /// </summary>
    void ResetLevel()
    {
        foreach(PairScript ps in Pairs)
        {
            if (ps != null)
            {
                Destroy(ps.SockOne);
                Destroy(ps.SockTwo);
                Destroy(ps.gameObject);
            }
        }
        PairsIn = 0;
        Pairs.Clear();
        CurrentMatchingPTR = 0;
        matchedAmount = 0;
        timeLeft = 46;
        finished = false;
		ColorTaken = new bool[9];
        Start();
    }

	/// <summary>
	/// Draws random indices until one is free, marks it taken and returns it.
	/// </summary>
	private int GetRandomFreeColor()
	{
		int choice = -1;
		while(choice == -1)
		{
			int rnd = UnityEngine.Random.Range(0,ColorTaken.Length);
			if (!ColorTaken[rnd] == true)
			{
				choice = rnd;
				ColorTaken[rnd] = true;
				return choice;
			}
		}
		return choice;
	}

	/// <summary>
	/// Returns the first unmatched pair; it returns 0 when none are left.
	/// </summary>
	private int GetFirstUnmatchedPairID()
	{
		for(int i = 0; i < Pairs.Count; i++)
		{
			if (Pairs[i].matched)
				continue;
			return i;
		}
		return 0;
	}

    private bool IsEven(int i)
    {
        return i % 2 == 0;
    }
}
