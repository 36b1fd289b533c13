/*
 * Base for drop and use targets. Subclasses decide what may be put in or used on them. FixedUpdate
 * calls secUpdate every third fixed step and Update2 on every step. objectsInside holds the
 * GameObjects accepted by putAnGameObjectInside, and Contains matches them by name.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Container :MonoBehaviour {
    public List<GameObject> objectsInside = new List<GameObject>();

    int update_timer = 3;
    public abstract bool canPutInObject(GameObject o);
    public abstract bool canUseOnObject(GameObject o);
    public abstract void useOnGameObject(GameObject o);
    public abstract void secUpdate();
	// Use this for initialization
	public virtual void Start () {
	
	}
	// Update is called once per frame
	public virtual void Update () {
	
	}
    public virtual void FixedUpdate()
    {
        // Counts down from 3, so secUpdate runs on the 3rd, 6th, 9th fixed step and so on.
        update_timer--;
        if (update_timer <= 0)
        {
            update_timer = 3;
            secUpdate();
        }

        Update2();
    }
    public bool Contains(string objName)
    {
        if (objectsInside.Count == 0)
        {
            return false;
        }
        foreach (GameObject o in objectsInside)
        {
            if (o != null && o.name.Equals(objName))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Counts name matches, so Contains("key", 2) needs two entries named key. Null entries are
    /// skipped, and an empty list returns false even when amount is 0.
    /// </summary>
    public bool Contains(string objName, int amount)
    {
        int counter = 0;
        if (objectsInside.Count == 0)
        {
            return false;
        }
        foreach (GameObject o in objectsInside)
        {
            if (o != null && o.name.Equals(objName))
            {
                counter++;
            }
        }
        return counter >= amount;
    }
    public void putAnGameObjectInside(GameObject o)
    {
        if (canPutInObject(o))
        {
            objectsInside.Add(o);
        }
    }

    public virtual void Update2()
    {
    }
}
