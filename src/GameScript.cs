/*
 * Runs a true/false quiz duel between the player and a ghost. At Start, empty slots in
 * possibleStatements are filled with random sums. One statement is then picked at random and
 * shown, either as text or as two instantiated shapes. Buttons register through GetButtonId and
 * answer through AppendClick, which scores the click against the statement's leading T or F and
 * then clears the statement. A random timer, running only while the UI controls are hidden, makes
 * the ghost answer. The first side to reach 10 points ends the game through ReturnToRoom.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScript : MonoBehaviour {
    public GameObject backGround;
    public GameObject bubbles;
    public GameObject cheese;
    public GameObject triangle;
    public GameObject square;
    public GameObject circle;
    private GameObject _leftOne;
    private GameObject _rightOne;
    public tk2dTextMesh ghostScore;
    public tk2dTextMesh playerScore;
    public tk2dTextMesh textStatement;
    private int playerScoreAm = 0;
    private int ghostScoreAm = 0;
    public float timeRangeMin = 5.0f;
    public float timeRangeMax = 10.0f;
    /// <summary>
    /// Statement format: char 0 is T or F, the right answer. Char 1 is N for text shown from index
    /// 2 on, or S for a shape pair whose codes sit at index 3 and 5 (0 square, 1 circle, 2
    /// triangle).
    /// </summary>
    public string[] possibleStatements = new string[100];
    /// <summary>
    /// -1 means no statement is shown. FixedUpdate then picks a new one, and AppendClick ignores
    /// clicks.
    /// </summary>
    private int currentStatement = -1;
    /// <summary>
    /// timeDelay counts up toward timeTarget, a random span from timeRangeMin to timeRangeMax drawn
    /// by ResetTime.
    /// </summary>
    private float timeDelay;
    private float timeTarget;

    /// <summary>
    /// Indexes in buttons of the ghost's true and false buttons, set by GetButtonId.
    /// </summary>
    private int ghostTru;
    private int ghostFal;

    public AudioSource goodAnswer;
    public AudioSource wrongAnswer;
    public AudioSource gameLost;
    public AudioSource gameWon;

    /// <summary>
    /// Buttons in registration order. Each button's index is the id GetButtonId returned to it.
    /// </summary>
    private List<Button28Script> buttons = new List<Button28Script>();
    private void ResetStatement()
    {
        currentStatement = -1;
    }
    private void GetNewStatement()
    {
        // Any slot can be picked, including the one just used. Start fills every empty slot first.
        currentStatement = Random.Range(0, possibleStatements.Length);
        string newStatement = possibleStatements[currentStatement];
        circle.renderer.enabled = false;
        square.renderer.enabled = false;
        triangle.renderer.enabled = false;
        // Shapes from the previous statement are destroyed before new ones are made.
        if (_leftOne != null)
        {
            Destroy(_leftOne);
        }
        if (_rightOne != null)
        {
            Destroy(_rightOne);
        }
        // For example, "TN3+4=7" shows "3+4=7".
        if (newStatement[1] == 'N')
        {
            textStatement.text = newStatement.Substring(2, newStatement.Length - 2);
        }else if(newStatement[1] == 'S')
        {
            textStatement.text = "=";
            // leftSize and rightSize hold relative shape sizes (square 1, circle 0.78, triangle 0.5)
            // but are not read later.
            float leftSize = 1.0f;
            float rightSize = 1.0f;
            if (newStatement[3] == '0')
            {
                _leftOne = (GameObject)Instantiate(square);
                leftSize = 1.0f;
            } 
            if (newStatement[3] == '1')
            {
                _leftOne = (GameObject)Instantiate(circle);
                leftSize = 0.78f;
            }
            if (newStatement[3] == '2')
            {
                _leftOne = (GameObject)Instantiate(triangle);
                leftSize = 0.5f;
            }
            if (newStatement[5] == '0')
            {
                _rightOne = (GameObject)Instantiate(square);
                rightSize = 1.0f;
            }
            if (newStatement[5] == '1')
            {
                _rightOne = (GameObject)Instantiate(circle);
                rightSize = 0.78f;
            }
            if (newStatement[5] == '2')
            {
                _rightOne = (GameObject)Instantiate(triangle);
                rightSize = 0.5f;
            }
            // Both copies take the original square's parent and sit side by side at fixed local
            // positions.
            _leftOne.transform.parent = square.transform.parent;
            _rightOne.transform.parent = square.transform.parent;
            _leftOne.transform.localPosition = new Vector3(-300, 100, -1);
            _rightOne.transform.localPosition = new Vector3(100, 100, -1);
            // A true shape statement shows both shapes at prefab scale. A false one scales a
            // randomly chosen side by 1.33 so the two sizes differ.
            if (newStatement[0] == 'T')
            {
                if (Random.Range(0, 2) == 0)
                {
                    _leftOne.renderer.enabled = true;
                    _rightOne.renderer.enabled = true;
                }
                else
                {
                    _leftOne.renderer.enabled = true;
                    _rightOne.renderer.enabled = true;
                }
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    _leftOne.transform.localScale = _leftOne.transform.localScale * 1.33f;
                    _leftOne.renderer.enabled = true;
                    _rightOne.renderer.enabled = true;
                }
                else
                {
                    _rightOne.transform.localScale = _rightOne.transform.localScale * 1.33f;
                    _leftOne.renderer.enabled = true;
                    _rightOne.renderer.enabled = true;
                }
            }
        }
        textStatement.ForceBuild();
    }
    /// <summary>
    /// The answer comes only from char 0 of the current statement; the ptr argument is not read.
    /// </summary>
    private bool GetStatementRightVal(int ptr) {
        string statement = possibleStatements[this.currentStatement];
        if (statement[0] == 'T')
        {
            return true;
        }
        return false;
    }
    private void ResetTime()
    {
        timeDelay = 0.0f;
        timeTarget = Random.Range(timeRangeMin, timeRangeMax);
    }
    private void UpdateScore()
    {
        // Scores are shown out of the 10 points that end the game, for example "7/10".
        ghostScore.text = string.Empty + ghostScoreAm + "/10";
        ghostScore.ForceBuild();
        playerScore.text = string.Empty + playerScoreAm + "/10";
        playerScore.ForceBuild();
    }
    /// <summary>
    /// Only null or empty slots are generated, so entries filled in the inspector stay. The type is
    /// forced to N, so the S branch is not reached here.
    /// </summary>
    private void GenerateRestOfStatements()
    {
        for (int i = 0; i < possibleStatements.Length; i++)
        {
            if (possibleStatements[i] == null || possibleStatements[i] == string.Empty)
            {
                string statmentType = Random.Range(0, 2) == 0 ? "N" : "S";
                statmentType = "N";
                // Draws of 51 to 99 make a true sum, so about 49% of generated statements are
                // true.
                bool statementVal = Random.Range(0, 100) > 50;
                if (statmentType == "N") {
                    int pt1 = Random.Range(0, 10);
                    int pt2 = Random.Range(0, 10);
                    if (statementVal)
                    {
                        // Sums range from 0 to 18.
                        possibleStatements[i] = "TN" + pt1 + "+" + pt2 + "=" + (pt1 + pt2);
                    }
                    else
                    {
                        // A "false" sum draws a random result from 0 to 17 other than the real sum.
                        possibleStatements[i] = "FN" + pt1 + "+" + pt2 + "=" + (pt1 + pt2 + Random.Range(1, 18)) % 18;
                    }
                } else if (statmentType == "S")
                {
                    int pt1 = Random.Range(0, 3);
                    int pt2 = Random.Range(0, 3);
                    if (statementVal)
                    {
                        possibleStatements[i] = "TS:" + pt1 + ":" + pt2;
                    }
                    else
                    {
                        possibleStatements[i] = "FS:" + pt1 + ":" + pt2;
                    }
                }
            }
        }
    }
	// Use this for initialization
	void Start () {
        // The statement stays at -1 so the first FixedUpdate shows one, and every slot is filled
        // before that happens.
        ResetStatement();
        ResetTime();
        GenerateRestOfStatements();
	}
    public void AppendClick(bool val, int buttonId)
    {
        // A click before the next statement is shown counts for nothing.
        if (currentStatement == -1)
        {
            return;
        }
        // The clicked button always gets the shrink pop. This includes ghost buttons, which never
        // call OnClick on their own.
        buttons[buttonId].OnClick();
        // A right answer gives its owner a point and a wrong one takes a point away, so scores can
        // drop below zero. Sounds play only for the player.
        if (GetStatementRightVal(currentStatement) == val)
        {
            if (buttons[buttonId].playerOwned)
            {
                playerScoreAm++;
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                {
                    goodAnswer.Play();
                }
            }
            else
            {
                ghostScoreAm++;
            }
        }
        else
        {
            if (buttons[buttonId].playerOwned)
            {
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                {
                    wrongAnswer.Play();
                }
                playerScoreAm--;
            }
            else
            {
                ghostScoreAm--;
            }
        }
        // Clearing the statement makes FixedUpdate show a fresh one, and the timer starts a new
        // random wait.
        ResetStatement();
        ResetTime();
        UpdateScore();
    }
	void FixedUpdate () {
        // Time counts only while the interface controls are hidden, which pauses the ghost.
        if (!MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible) {
            timeDelay += Time.deltaTime;
        }

        if (timeDelay >= timeTarget)
        {
            // The ghost answers when the timer ends. Random.Range(0, 100) < 20 covers 20 of 100
            // values, so about a fifth of the time it gives the wrong value, through the button
            // whose target matches that value.
            bool rightVal = GetStatementRightVal(this.currentStatement);
            if (Random.Range(0, 100) < 20)
                AppendClick(!rightVal, rightVal ? ghostFal : ghostTru);
            else
                AppendClick(rightVal, rightVal ? ghostTru : ghostFal);
            // AppendClick has just cleared the statement, so a new one is shown in this same step.
            GetNewStatement();
        }
        if (currentStatement == -1)
        {
            GetNewStatement();
        }
        // The ghost win is checked first. Both scores return to zero before ReturnToRoom, so a
        // later run starts fresh.
        if (ghostScoreAm >= 10)
        {
            playerScoreAm = 0;
            ghostScoreAm = 0;
            ReturnToRoom(false);
        }
        if (playerScoreAm >= 10)
        {
            playerScoreAm = 0;
            ghostScoreAm = 0;
            ReturnToRoom(true);
        }
	}
    private void ReturnToRoom(bool winner)
    {
        // The game writes screenSwap as 3 for a win and -1 for a loss; L28CheeseScript makes the
        // cheese visible when it reads 3.
        backGround.SetActive(true);
        LevelHandler.getHandler().appendData("screenSwap", winner ? 3 : -1);
        UpdateScore();
        gameObject.SetActive(false);
        if (winner)
        {
            bubbles.SetActive(false); 
            cheese.SetActive(true);
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
            {
                gameWon.Play();
            }
        }
        else
        {
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
            {
                gameLost.Play();
            }
        }
    }
    public int GetButtonId(Button28Script s)
    {
        // Ids follow the order in which buttons run Start. The last ghost button of each target
        // kind to register sets ghostTru or ghostFal.
        buttons.Add(s);
        if (!s.playerOwned)
        {
            if (s.target)
            {
                ghostTru = buttons.IndexOf(s);
            }else
            {
                ghostFal = buttons.IndexOf(s);
            }
        }
        return buttons.IndexOf(s);
    }
}
