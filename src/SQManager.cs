/*
 * Holds the shared list that every SQScript adds itself to and checks against.
 */
using System.Collections.Generic;
using UnityEngine;

public class SQManager : MonoBehaviour
{
    public List<SQScript> allSQs = new List<SQScript>();
}
