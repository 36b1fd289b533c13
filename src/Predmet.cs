/*
 * Wraps an Item around this object and ticks it every physics step. It checks one level-data value
 * first and moves the object along z while it is dragged. Start must run before FixedUpdate so the
 * Item exists and the resting z is recorded.
 */
using UnityEngine;

public class Predmet : MonoBehaviour
{
	public Item _item;
	public Vector2 anchor = new Vector2(0f, 0f);
	public float radiusModifier = -1f;
	/// <summary>
	/// The default -500 is not the 500 "leave z alone" value, so z handling is on unless this is
	/// set to 500.
	/// </summary>
	public float Z_On_Pickup = -500f;
	private float Z_Off_Pickup = 500f;
	private float initial_Z;
	public bool ActiveOnlyWhen0;
	public int reqValue0;
	public string reqName0;
	private bool _active;
	
	public bool active
	{
		get
		{
			return this._active;
		}
		set
		{
			this._active = value;
		}
	}
	
	public void Start()
	{
		this._item = new Item(base.gameObject);
		this._item.Anchor = this.anchor;
		this._item.SpriteRadius = this.radiusModifier;
		this.Z_Off_Pickup = base.gameObject.transform.position.z;
	}
	
	private void Update()
	{
	}
	
	private void FixedUpdate()
	{
		// An empty reqName0 turns the check off even when ActiveOnlyWhen0 is set.
		if (this.ActiveOnlyWhen0 && this.reqName0 != string.Empty && LevelHandler.getHandler().getLevelData(this.reqName0) != this.reqValue0)
		{
			this._item.teleport(base.gameObject.transform.position);
			this._active = false;
		}
		else
		{
			this._active = true;
			this._item.FIXUpdate();
			if (this.Z_On_Pickup != 500f)
			{
				if (this._item.beingDrag)
				{
					base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, this.Z_On_Pickup);
				}
				else
				{
					base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, this.Z_Off_Pickup);
				}
			}
			// The radius is read back from the Item, the reverse of Nastroj, which pushes its
			// field into the tool.
			this.radiusModifier = this._item.SpriteRadius;
			// In level 2, any item other than "cheese" with a kinematic rigidbody that is above y
			// 1050 and left of x 750 is teleported to (1000, 690, -15) and dropped.
			if (LevelHandler.getHandler().currentLevel == 2 && base.gameObject.name != "cheese" && base.gameObject.rigidbody != null && base.gameObject.rigidbody.isKinematic && base.gameObject.transform.position.y > 1050f && base.gameObject.transform.position.x < 750f)
			{
				this._item.teleport(new Vector3(1000f, 690f, -15f));
				this._item.beingDrag = false;
			}
		}
	}
}
