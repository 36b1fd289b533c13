/*
 * A container that switches its tk2dSprite to ChangeToSprite and writes a level-data value,
 * checking reqName against the current level. It has three modes. With onClick, a hover-click
 * while nothing is dragged triggers it. With onClick and onUseAnotherObject both off, FixedUpdate
 * triggers it whenever the requirement holds. With onUseAnotherObject, using ToolToChange on it
 * triggers it through canUseOnObject and useOnGameObject. Start and FixedUpdate run the base
 * Container versions first.
 */
using System;
using UnityEngine;

public class SpriteChangingObject : Container
{
	public bool onClick;
	public GameObject ToolToChange;
	public string ChangeToSprite;
	public int reqValue;
	public string reqName;
	public int modValue;
	public string modName;
	/// <summary>
	/// Fetched the first time a change happens, in whichever mode comes first.
	/// </summary>
	private tk2dSprite _s;
	public ClickableObject _co;
	public bool hasBeenChanged;
	public bool onlyOneChange;
	public bool onUseAnotherObject = true;
	public bool playSound = true;
	private bool mouseDown;
	
	public override void Start()
	{
		base.Start();
		this._co = new ClickableObject(base.gameObject);
	}
	
	public override void FixedUpdate()
	{
		base.FixedUpdate();
		if (this.onClick)
		{
			if (this._co.hoverTest())
			{
				if (CustomMouseManager.objectInDrag == null)
				{
					if (Input.GetMouseButton(0))
					{
						this.mouseDown = true;
					}
					else if (this.mouseDown)
					{
						this.mouseDown = false;
						// The requirement is checked on release, not on press, and a failed check
						// consumes the click.
						if (LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, this.reqName) == this.reqValue)
						{
							if (this._s == null)
							{
								this._s = base.gameObject.GetComponent<tk2dSprite>();
							}
							if (this.playSound && base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
							{
								base.audio.Play();
							}
							this._s.SetSprite(this._s.GetSpriteIdByName(this.ChangeToSprite));
							this.hasBeenChanged = true;
							LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, this.modName, this.modValue);
						}
					}
				}
			}
			else
			{
				this.mouseDown = false;
			}
		}
		else if (!this.onUseAnotherObject)
		{
			// onlyOneChange limits only this automatic mode. Without it, the sprite is set, sound
			// plays and data is written on every step the requirement holds.
			if (this.onlyOneChange && this.hasBeenChanged)
			{
				return;
			}
			if (LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, this.reqName) == this.reqValue)
			{
				if (this._s == null)
				{
					this._s = base.gameObject.GetComponent<tk2dSprite>();
				}
				if (this.playSound && base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
				{
					base.audio.Play();
				}
				this._s.SetSprite(this._s.GetSpriteIdByName(this.ChangeToSprite));
				this.hasBeenChanged = true;
				LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, this.modName, this.modValue);
			}
		}
	}
	
	public override bool canPutInObject(GameObject o)
	{
		return false;
	}
	
	public override bool canUseOnObject(GameObject o)
	{
		// A disabled component refuses every tool.
		if (base.enabled && this.onUseAnotherObject && o.name.Equals(this.ToolToChange.name) && LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, this.reqName) == this.reqValue)
		{
			if (this.playSound && base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			{
				base.audio.Play();
			}
			return true;
		}
		return false;
	}
	
	public override void useOnGameObject(GameObject o)
	{
		// No requirement check here; canUseOnObject is expected to have accepted the tool first.
		if (o.name.Equals(this.ToolToChange.name))
		{
			if (this._s == null)
			{
				this._s = base.gameObject.GetComponent<tk2dSprite>();
			}
			this._s.SetSprite(this._s.GetSpriteIdByName(this.ChangeToSprite));
			this.hasBeenChanged = true;
			LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, this.modName, this.modValue);
		}
	}
	
	public override void secUpdate()
	{
	}
}
