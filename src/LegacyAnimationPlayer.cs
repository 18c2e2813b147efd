/*
 * Plays clips on the Animation component of a child named "Animation", on Awake when
 * AwakeAnimation is set, on request, or after a delay.
 */
using UnityEngine;

public class LegacyAnimationPlayer : MonoBehaviour {
	
	private Animation _animation;
	public string AwakeAnimation = string.Empty;
	private string _currentAnimationName;
	
	void Awake () {
		_animation = transform.Find("Animation").GetComponent<Animation>();
		
		if (!string.IsNullOrEmpty(AwakeAnimation)) {
			AnimationClip clip = _animation.GetClip(AwakeAnimation);
			_animation.clip = clip;
			_animation.Play();
		}
	}
	
	/** Plays the animation. */
	public void PlayAnimation(string animationName) {
		AnimationClip clip = _animation.GetClip(animationName);
		_animation.clip = clip;
		_animation.Play();
	}

	private void PlayAnimation() {
		AnimationClip clip = _animation.GetClip(_currentAnimationName);
		_animation.clip = clip;
		_animation.Play();
	}
	
	/// <summary>
	/// Invoke can only call the parameterless overload by name, so the clip name goes in a shared
	/// field. A second call before the delay ends overwrites it, and both playbacks use the later
	/// name.
	/// </summary>
	public void InvokePlayAnimationWithDelay(float delay, string animationName) {
		_currentAnimationName = animationName;
		Invoke("PlayAnimation", delay);
	}
}
