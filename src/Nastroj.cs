/*
 * Wraps a ToolItem around this game object and drives it every physics step, keeping the tool's
 * anchor and hit radius in step with the inspector fields. Start must run first: it builds the
 * ToolItem, records the sprite's starting name as the base sprite and copies the action timing and
 * animation type. Each FixedUpdate checks one level-data value. It then switches between the base
 * and action sprites according to the container holding the tool, ticks the ToolItem, and moves
 * the object along z while it is dragged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Nastroj : MonoBehaviour
{
	public Vector2 anchor = new Vector2(0f, 0f);
	/// <summary>
	/// Start turns a negative value positive, so the default -1 becomes a radius of 1.
	/// </summary>
	public float radiusModifier = -1f;
	public ToolItem _toolItem;
	public int ACTION_ANIMATION;
	public float ACTION_TIME = 3.14f;
	public string ACTION_OBJ = "null";
	public string ACTION_SPRITE = "null";
	private tk2dSprite _sprite;
	private string BASE_SPRITE = "null";
	/// <summary>
	/// 500 means "leave z alone": while Z_On_Pickup equals 500, FixedUpdate never touches the z
	/// position.
	/// </summary>
	public float Z_On_Pickup = 500f;
	/// <summary>
	/// Start replaces this with the object's starting z. Each step the tool is gated off replaces
	/// it again, so it holds the z the object rests at.
	/// </summary>
	private float Z_Off_Pickup = 500f;
	public bool ActiveOnlyWhen0;
	public int reqValue0;
	public string reqName0;
	private bool _active;
	public bool playSound = true;
	public List<GameObject> canBeUsedOn = new List<GameObject>();
	
	
	public float ZOffPickup
	{
		get
		{
			return this.Z_Off_Pickup;
		}
		set
		{
			this.Z_Off_Pickup = value;
		}
	}
	
	public bool Active
	{
		get
		{
			return this._active;
		}
	}
	
	private void Start()
	{
		this._toolItem = new ToolItem(base.gameObject);
		this._toolItem.playSound = this.playSound;
		this._sprite = base.gameObject.GetComponent<tk2dSprite>();
		this.BASE_SPRITE = this._sprite.GetCurrentSpriteDef().name;
		this._toolItem.Anchor = this.anchor;
		if (this.radiusModifier < 0f)
		{
			this.radiusModifier *= -1f;
		}
		this._toolItem.SpriteRadius = this.radiusModifier;
		this._toolItem.INITIAL_ACTION_STATE = this.ACTION_TIME;
		this._toolItem.ANIMATION_TYPE = this.ACTION_ANIMATION;
		this.Z_Off_Pickup = base.gameObject.transform.position.z;
	}

	private void Update()
	{
	}
	
	private void FixedUpdate()
	{
		// While gated off, the tool is marked inactive and teleported to its own current position,
		// and no sprite, drag or z handling runs.
		if (this.ActiveOnlyWhen0 && LevelHandler.getHandler().getLevelData(this.reqName0) != this.reqValue0)
		{
			this._active = false;
			this._toolItem.teleport(base.gameObject.transform.position);
			this.Z_Off_Pickup = base.gameObject.transform.position.z;
		}
		else
		{
			this._active = true;
			if (this._toolItem.ACTION_container != null)
			{
				// The action sprite is used only when both strings are set to something other than
				// "null" and the holding container's name starts with ACTION_OBJ. ACTION_STATE
				// must also be above -1; if it is not, the sprite is left unchanged. Any other
				// container restores the base sprite.
				if (this.ACTION_OBJ != "null" && this._toolItem.ACTION_container.gameObject.name.StartsWith(this.ACTION_OBJ) && this.ACTION_SPRITE != "null")
				{
					if (this._toolItem.ACTION_STATE > -1f)
					{
						this._sprite.SetSprite(this._sprite.GetSpriteIdByName(this.ACTION_SPRITE));
					}
				}
				else
				{
					this._sprite.SetSprite(this._sprite.GetSpriteIdByName(this.BASE_SPRITE));
				}
			}
			this._toolItem.Anchor = this.anchor;
			this._toolItem.SpriteRadius = this.radiusModifier;
			this._toolItem.FIXUpdate();
			// While dragged, z becomes Z_On_Pickup; otherwise it goes back to the stored resting
			// z.
			if (base.enabled && this.Z_On_Pickup != 500f)
			{
				if (this._toolItem.beingDrag)
				{
					base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, this.Z_On_Pickup);
				}
				else
				{
					base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, this.Z_Off_Pickup);
				}
			}
		}
	}
}
