/*
 * A container that accepts objects named like ObjectToPutIn. On acceptance or use it plays a sound
 * and adds one to the level-data counter modName.
 */
using System;
using UnityEngine;

public class SimpleContainer : Container
{
	public GameObject ObjectToPutIn;
	public int reqValue;
	public string reqName;
	public string modName;
	public AudioSource Sound;
	
	public override bool canPutInObject(GameObject o)
	{
		// An empty reqName skips the check. onEvent runs inside this acceptance test, so every
		// successful call counts once.
		if (o.name.Equals(this.ObjectToPutIn.name) && (LevelHandler.getHandler().getLevelData(this.reqName) == this.reqValue || this.reqName == string.Empty))
		{
			this.onEvent();
			return true;
		}
		return false;
	}
	
	public override bool canUseOnObject(GameObject o)
	{
		return false;
	}
	
	public override void useOnGameObject(GameObject o)
	{
		if (o.name.Equals(this.ObjectToPutIn.name))
		{
			this.onEvent();
		}
	}
	
	public override void secUpdate()
	{
	}
	
	public virtual void onEvent()
	{
		if (this.Sound != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
		{
			this.Sound.Play();
		}
		// Example: a counter at 2 becomes 3.
		LevelHandler.getHandler().appendData(this.modName, LevelHandler.getHandler().getLevelData(this.modName) + 1);
	}
	
}
