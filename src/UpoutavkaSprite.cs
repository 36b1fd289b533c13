using UnityEngine;

/// <summary>
/// The teaser's sprite; UpoutavkaController shows its renderer once ads are allowed.
/// </summary>
public class UpoutavkaSprite : MonoBehaviour {
}
