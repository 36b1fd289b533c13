/*
 * Groups several PositionForObject slots behind one Container. A tool can be used here if any slot
 * accepts it, and using it hands the tool to the first slot whose isIn is false. Nothing can be
 * put inside.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiPositionForObject : Container {
    public List<PositionForObject> list = new List<PositionForObject>();

    public override bool canPutInObject(GameObject o)
    {
        return false;
    }

    public override bool canUseOnObject(GameObject o)
    {
        foreach(PositionForObject pfo in list)
        {
            if(pfo.canUseOnObject(o))
            {
                return true;
            }
        }
        return false;
    }

    public override void useOnGameObject(GameObject o)
    {
        foreach (PositionForObject pfo in list)
        {
            if (!pfo.isIn)
            {
                pfo.useOnGameObject(o);
                return;
            }
        }
    }

    public override void secUpdate()
    {

    }
}
