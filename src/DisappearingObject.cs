/*
 * Hides its renderer once the current level's value under reqName equals reqValue, then passes
 * modValue under modName to appendData. With onObjectUse set, this happens when ToolToDisappear is
 * used on it. Otherwise it happens once, from secUpdate. Nothing can be put inside it.
 */
using UnityEngine;

public class DisappearingObject : Container 
{
    public GameObject ToolToDisappear;
    public bool visible = true;

    public bool onObjectUse = true;
    public int reqValue;
    public string reqName;

    public int modValue;
    public string modName;

    bool actionPerformed = false;
    public override bool canPutInObject(GameObject o)
    {
        return false;
    }

    public override bool canUseOnObject(GameObject o)
    {
        if (onObjectUse && o.name.Equals(ToolToDisappear.name))
        {
            if(LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, reqName) == reqValue )
            {
                return true;
            }
        }

        return false;
    }

    public override void useOnGameObject(GameObject o)
    {
        if(o.name.Equals(ToolToDisappear.name))
        {
            visible = false;
            //play Sound
            if (audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
            {
                audio.Play();
            }
            gameObject.renderer.enabled = visible;
            LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, modName, modValue);
        }
    }

    public override void secUpdate()
    {
            // Reapplies the visible flag every third fixed step, so the renderer follows the flag
            // even before the requirement is met.
            gameObject.renderer.enabled = visible;
            if (!onObjectUse && !actionPerformed && LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, reqName) == reqValue)
            {
                // This toggles the flag rather than clearing it, so an object that starts with
                // visible false is revealed by this path.
                visible = !visible;
                actionPerformed = true;
                if (modName.Length != 0 && modName != "null")
                {
                    LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, modName, modValue);
                }
            }
    }
}
