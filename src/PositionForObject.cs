/*
 * A container slot that takes one of two named objects while a level-data value for the current
 * level matches. It then parents the object to itself, snaps it into place, disables its Nastroj
 * and writes a level-data value. Once isIn is set, every later object is refused.
 */
using System;
using UnityEngine;

public class PositionForObject : Container
{
	public GameObject acceptableObject;
	public GameObject acceptableObject2;
	public bool isIn;
	public int reqValue;
	public string reqName;
	public int modValue;
	public string modName;
	public bool keepZ = true;
	
	public override bool canPutInObject(GameObject o)
	{
		return false;
	}
	
	public override bool canUseOnObject(GameObject o)
	{
		// acceptableObject2 is optional; when it is null, only the first name matches.
		return !this.isIn && (o.name.Equals(this.acceptableObject.name) || (this.acceptableObject2 != null && o.name.Equals(this.acceptableObject2.name))) && LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, this.reqName) == this.reqValue;
	}
	
	public override void useOnGameObject(GameObject o)
	{
		if (o.name.Equals(this.acceptableObject.name) || (this.acceptableObject2 != null && o.name.Equals(this.acceptableObject2.name)))
		{
			Nastroj nastroj = o.GetComponent<Nastroj>();
			// Disabling the Nastroj stops its FixedUpdate, so the placed object no longer drags or
			// adjusts its z.
			nastroj.enabled = false;
			o.transform.parent = base.gameObject.transform;
			// By default the object keeps its resting z from ZOffPickup at the slot's x and y;
			// with keepZ off it sits exactly at the slot's origin.
			if (!this.keepZ)
			{
				o.transform.localPosition = Vector3.zero;
			}
			else
			{
				o.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, nastroj.ZOffPickup);
			}
			o.transform.localRotation = Quaternion.identity;
			this.isIn = true;
			if (base.audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			{
				base.audio.Play();
			}
			LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, this.modName, this.modValue);
		}
	}
	
	public override void secUpdate()
	{
	}
	
	public override void Start()
	{
		// A slot that starts with isIn true accepts nothing.
		if (this.isIn)
		{
			Debug.Log("Warning : Object " + base.gameObject.name + " component PositionForObject has ' IsIn ' = true");
		}
	}
}
