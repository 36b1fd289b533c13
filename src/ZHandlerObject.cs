using UnityEngine;

/// <summary>
/// Registers its GameObject with ZHandler in Awake, before any Start runs.
/// </summary>
public class ZHandlerObject : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        ZHandler.addObject(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
