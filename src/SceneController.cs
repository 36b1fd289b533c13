using UnityEngine;

/// <summary>
/// Persistent singleton that GameController makes sure exists in every scene.
/// </summary>
public class SceneController : MonoSingletonPersistent<SceneController> {
}
