/*
 * While fuelState is 2, each physics step writes gasdoorState 3 to the level data, so the write
 * repeats every step.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    public GameObject gas_entrance;

    private void Start()
    {

    }

    private void FixedUpdate()
    {
        if (LevelHandler.getHandler().getLevelData("fuelState") == 2)
        {
            LevelHandler.getHandler().appendData("gasdoorState", 3);
        }
    }
}
