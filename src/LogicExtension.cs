/*
 * Polls level data every fixed step. When each enabled requirement matches its value, it passes
 * modValue0 under modName0 to appendData. With onePass set it disables itself after the first
 * firing; otherwise it fires again on every step while the requirements hold.
 */
using UnityEngine;

public class LogicExtension : MonoBehaviour {
    public bool onePass = true;

    public bool enableReq0 = true;
    public int reqValue0;
    public string reqName0;

    public bool enableReq1 = false;
    public int reqValue1;
    public string reqName1;

    public bool enableMod0 = true;
    public int modValue0;
    public string modName0;

    private LevelHandler levelHandler;

	// Use this for initialization
    void Start()
    {
        levelHandler = LevelHandler.getHandler();
    }
	
	void FixedUpdate () 
    {
        if (!enableReq0 || LevelHandler.getHandler().getLevelData( reqName0 ) == reqValue0)
        {
            if (!enableReq1 || LevelHandler.getHandler().getLevelData( reqName1 ) == reqValue1)
            {
                if (enableMod0)
                {
                    LevelHandler.getHandler().appendData( modName0, modValue0 );

                    if (onePass)
                    {
                        // A disabled component gets no further FixedUpdate calls.
                        this.enabled = false;
                    }
                }
            }
        }
	}
}
