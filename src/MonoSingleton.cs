using UnityEngine;

/// <summary>
/// One instance per scene: the one the scene holds, else one made on a new object. It goes with
/// the scene.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T GetInstance ()
	{
		if (_instance == null) {
			_instance = FindObjectOfType (typeof(T)) as T;
			if (_instance == null) {
				_instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			}
		}
		return _instance;
	}
}
