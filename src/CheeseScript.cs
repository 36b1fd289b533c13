/*
 * Each physics step shows the first child's renderer only while this object's Predmet is both
 * enabled and active, and hides it otherwise.
 */
using UnityEngine;

public class CheeseScript : MonoBehaviour
{

    Predmet _pred;


    void Start()
    {
        _pred = gameObject.GetComponent<Predmet>();
    }

    void FixedUpdate()
    {
        if (_pred.enabled && _pred.active)
        {
            gameObject.transform.GetChild(0).gameObject.renderer.enabled = true;
        }
        else
        {
            gameObject.transform.GetChild(0).gameObject.renderer.enabled = false;
        }
    }
}
