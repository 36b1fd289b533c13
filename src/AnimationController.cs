using UnityEngine;

/// <summary>
/// Wraps the piano scene's zoom animation: the clip's animation event calls PauseAnimation where
/// the zoom stops, and resumeAnimation plays the rest.
/// </summary>
public class AnimationController : MonoBehaviour {
	public bool paused;

	public Animation GetAnimation () {
		return animation;
	}

	public void PauseAnimation () {
		animation[animation.clip.name].speed = 0;
		paused = true;
	}

	public void resumeAnimation () {
		animation[animation.clip.name].speed = 1;
		paused = false;
	}
}
