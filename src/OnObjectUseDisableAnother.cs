/*
 * A container that, when ToolToChange is used on it and up to two level-data checks pass, fades
 * objectToChange in or out over many frames. At the end it sets the object's active state and can
 * write one level-data value. canUseOnObject accepts the tool and plays the sound. useOnGameObject
 * starts the fade by choosing the starting alpha. Update2 steps the alpha of every tk2dSprite
 * under the target until the fade is done.
 */
using System;
using UnityEngine;

public class OnObjectUseDisableAnother : Container
{
	public GameObject ToolToChange;
	private bool used;
	public GameObject objectToChange;
	public bool EnableOrDisable;
	public int reqValue0;
	public string reqName0;
	public bool enableReq0 = true;
	public bool enableReq1;
	public int reqValue1;
	public string reqName1;
	public bool enableMod0 = true;
	public int modValue0;
	public string modName0;
	private bool appending;
	private float _alpha = 1f;
	
	public override bool canPutInObject(GameObject o)
	{
		return false;
	}
	
	public override bool canUseOnObject(GameObject o)
	{
		// A target already in the wanted active state is refused, so the tool cannot start a
		// second identical fade.
		if (o.name.Equals(this.ToolToChange.name) && (!this.enableReq0 || LevelHandler.getHandler().getLevelData(this.reqName0) == this.reqValue0) && (!this.enableReq1 || LevelHandler.getHandler().getLevelData(this.reqName1) == this.reqValue1) && this.objectToChange.activeSelf != this.EnableOrDisable)
		{
			if (base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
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
			this.appending = true;
			// Enabling fades up from alpha 0; disabling fades down from 1.
			this._alpha = ((!this.EnableOrDisable) ? 1f : 0f);
		}
	}
	
	public override void secUpdate()
	{
	}
	
	public override void Update2()
	{
		if (this.appending)
		{
			if (this.EnableOrDisable)
			{
				// When enabling, the target is activated first so the fade-in can be seen; when
				// disabling, it stays active until the fade ends.
				this.objectToChange.SetActive(this.EnableOrDisable);
			}
			foreach (tk2dSprite sprite in this.objectToChange.GetComponentsInChildren<tk2dSprite>())
			{
				if (sprite != null)
				{
					sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, this._alpha);
					sprite.ForceBuild();
				}
			}
			// At 0.02 per call, a fade takes about 50 Update2 calls, and the level data is written
			// only after the last one.
			this._alpha = ((!this.EnableOrDisable) ? (this._alpha - 0.02f) : (this._alpha + 0.02f));
			if ((this.EnableOrDisable && this._alpha > 1f) || (!this.EnableOrDisable && this._alpha < 0f))
			{
				this.appending = false;
				this.objectToChange.SetActive(this.EnableOrDisable);
				if (this.enableMod0)
				{
					LevelHandler.getHandler().appendData(this.modName0, this.modValue0);
				}
			}
		}
	}
}
