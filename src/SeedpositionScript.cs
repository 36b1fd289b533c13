/*
 * A container that accepts either of two seed-bag objects when a level value meets its
 * requirement. It then pulls the bag's next seed and places it through the PositionForObject on
 * the same object.
 */
using UnityEngine;

public class SeedpositionScript : Container
{

    public GameObject acceptableObject;
    public GameObject acceptableObject2;

    private PositionForObject _positionForObject;

    public int reqValue;
    public string reqName;
    public int modValue;
    public string modName;

    public override bool canPutInObject(GameObject o)
    {
        // another container should take care of it
        return false;
    }

    public override bool canUseOnObject(GameObject o)
    {
        // Objects are matched by name, and the second accepted object is optional.
        if (o.name.Equals(this.acceptableObject.name) 
            || (acceptableObject2 != null && o.name.Equals(this.acceptableObject2.name)))
        {
            // The requirement is read for the current level, and reqName's value must equal
            // reqValue exactly.
            if (LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, reqName) == reqValue)
            {
                return true;
            }
        }

        return false;
    }


    public override void useOnGameObject(GameObject o)
    {
        if (o.name.Equals(this.acceptableObject.name)
            || (acceptableObject2 != null && o.name.Equals(this.acceptableObject2.name)))
        {
            SeedbagScript seedbag = o.GetComponent<SeedbagScript>();

            if (seedbag != null)
            {
                // Reading nextSeed removes that seed from the bag even if the position then
                // refuses it.
                GameObject seed = seedbag.nextSeed;

                if (_positionForObject.canUseOnObject(seed))
                {
                    _positionForObject.useOnGameObject(seed);
                }
            }
        }
    }


    public override void secUpdate()
    {

    }

    public override void Start()
    {
        _positionForObject = this.gameObject.GetComponent<PositionForObject>();
    }
}
