/*
 * Moves this object toward a target local position, rotation and scale after a click that passes
 * up to two level-data checks, or at once when clickRequired is false. Once it is close, it writes
 * one level-data value. Start destroys the ghost object, builds the click area and keeps the
 * inspector Position as an offset; OnClick turns that offset into an absolute target. FixedUpdate
 * either waits for the click or eases toward the target. On arrival it re-arms if repeatable and
 * otherwise disables itself.
 */
using System;
using UnityEngine;

public class OnClickTransform : MonoBehaviour
{
	private ClickableObject _co;
	public bool used;
	public bool repeatable;
	public GameObject ghost;
	/// <summary>
	/// Set as an offset; each click targets it from the current local position, so each repeat
	/// moves a further step.
	/// </summary>
	public Vector3 Position;
	private Vector3 _offset;
	public Vector3 Rotation = new Vector3(0f, 0f, 0f);
	public Vector3 Scale = new Vector3(1f, 1f, 1f);
	public float speed = 0.2f;
	public int reqValue0;
	public string reqName0;
	public bool enableReq0 = true;
	public bool enableReq1;
	public int reqValue1;
	public string reqName1;
	public bool enableMod0 = true;
	public int modValue0;
	public string modName0;
	public bool clickRequired = true;
	private Transform _tran;
	public bool playSound = true;
	private bool mouseDown;
	private bool appended;
	
	private void OnClick()
	{
		if (!this.enableReq0 || LevelHandler.getHandler().getLevelData(this.reqName0) == this.reqValue0)
		{
			if (!this.enableReq1 || LevelHandler.getHandler().getLevelData(this.reqName1) == this.reqValue1)
			{
				this.used = true;
				if (this.playSound && base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
				{
					base.audio.Play();
				}
				// Example: an offset of (0,10,0) from local (5,0,0) gives a target of (5,10,0).
				this.Position = this._offset + base.gameObject.transform.localPosition;
			}
		}
	}
	
	private void Start()
	{
		UnityEngine.Object.Destroy(this.ghost);
		this._co = new ClickableObject(base.gameObject);
		this._tran = base.gameObject.transform;
		this._offset = this.Position;
	}
	
	private void FixedUpdate()
	{
		if (!this.used)
		{
			if (this.clickRequired)
			{
				if (this._co.hoverTest())
				{
					if (Input.GetMouseButton(0))
					{
						this.mouseDown = true;
					}
					else if (this.mouseDown)
					{
						this.mouseDown = false;
						this.OnClick();
					}
				}
				else
				{
					this.mouseDown = false;
				}
			}
			else
			{
				this.OnClick();
			}
		}
		else
		{
			// Arrival means within 5 units of the position, 0.1 of the scale and 0.5 degrees of
			// the rotation. The requirements are checked again here; if they fail, no data is
			// written, but the component still re-arms or disables.
			if (Vector3.Distance(this._tran.localPosition, this.Position) < 5f && Vector3.Distance(this._tran.localScale, this.Scale) < 0.1f && Quaternion.Angle(this._tran.localRotation, Quaternion.Euler(this.Rotation)) < 0.5f && !this.appended)
			{
				if (!this.enableReq0 || LevelHandler.getHandler().getLevelData(this.reqName0) == this.reqValue0)
				{
					if (!this.enableReq1 || LevelHandler.getHandler().getLevelData(this.reqName1) == this.reqValue1)
					{
						if (this.enableMod0)
						{
							LevelHandler.getHandler().appendData(this.modName0, this.modValue0);
						}
					}
				}
				if (this.repeatable)
				{
					this.used = false;
				}
				else
				{
					this.appended = true;
					base.enabled = false;
				}
			}
			// Each step covers a fraction speed of the remaining gap. With 0.2, a 100-unit gap
			// becomes 80, then 64, and so on, never exactly zero, which is why arrival uses
			// thresholds.
			this._tran.localPosition = new Vector3(this._tran.localPosition.x + (this.Position.x - this._tran.localPosition.x) * this.speed, this._tran.localPosition.y + (this.Position.y - this._tran.localPosition.y) * this.speed, this._tran.localPosition.z + (this.Position.z - this._tran.localPosition.z) * this.speed);
			// The rotation factor is 1/speed times deltaTime: with speed 0.2 and a 0.02 s step it
			// is 0.1. A smaller speed turns faster, the opposite of position and scale.
			this._tran.localRotation = Quaternion.Lerp(this._tran.localRotation, Quaternion.Euler(this.Rotation), 1f / this.speed * Time.deltaTime);
			this._tran.localScale = new Vector3(this._tran.localScale.x + (this.Scale.x - this._tran.localScale.x) * this.speed, this._tran.localScale.y + (this.Scale.y - this._tran.localScale.y) * this.speed, this._tran.localScale.z + (this.Scale.z - this._tran.localScale.z) * this.speed);
		}
	}
	
}
