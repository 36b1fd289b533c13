/*
 * A container that reacts when ToolToChange is used on it while one level-data value matches: it
 * sets another level-data value and can play the tool's animation and a sound.
 */
using System;
using UnityEngine;

public class SimpleOnObjectUse : Container
{
	public GameObject ToolToChange;
	public bool used;
	public int reqValue;
	public string reqName;
	public int modValue;
	public string modName;
	public bool forceAnimOnTool;
	public bool playAnimBeforeAppend;
	
	public override bool canPutInObject(GameObject o)
	{
		return false;
	}
	
	public override bool canUseOnObject(GameObject o)
	{
		if (this.ToolToChange == null)
		{
			Debug.LogError("Missing variable : " + base.gameObject.name);
		}
		if (o.name.Equals(this.ToolToChange.name) && LevelHandler.getHandler().getLevelData(this.reqName) == this.reqValue)
		{
			if (this.forceAnimOnTool && o.animation != null)
			{
				o.animation.Play();
			}
			// playAnimBeforeAppend sets when the sound plays: at the acceptance check if set, at
			// the use if not.
			if (this.playAnimBeforeAppend && base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			{
				base.audio.Play();
			}
			return true;
		}
		return false;
	}
	
	public override void useOnGameObject(GameObject o)
	{
		if (o.name.Equals(this.ToolToChange.name))
		{
			this.used = false;
			if (!this.playAnimBeforeAppend && base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			{
				base.audio.Play();
			}
			// The requirement is not checked again here; it relies on canUseOnObject having
			// passed.
			LevelHandler.getHandler().appendData(this.modName, this.modValue);
		}
	}
	
	public override void secUpdate()
	{
	}
}
