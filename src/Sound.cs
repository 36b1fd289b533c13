using UnityEngine;

/// <summary>
/// Base of the sound components.
/// </summary>
public class Sound : MonoBehaviour {
}
