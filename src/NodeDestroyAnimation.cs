/*
 * Plays a node's tile-flip animation together with one of three flip sounds, either at once or
 * after a delay.
 */
using UnityEngine;

public class NodeDestroyAnimation : MonoBehaviour 
{
    Animator _animator;
    Animation _animation;
    LegacyAnimationPlayer _animationPlayer;
    string[] soundEffectKeys = {
        "tileflip",
        "tileflip_lower",
        "tileflip_higher"
    };

	// Use this for initialization
	void Awake () 
    {
        _animator = transform.Find("Animation").GetComponent<Animator>();
        _animation = transform.Find("Animation").GetComponent<Animation>();
        _animationPlayer = GetComponent<LegacyAnimationPlayer>();
	}

    public void PlayAnimation()
    {
       _animationPlayer.PlayAnimation("TileFlip");
       // Random.Range with ints excludes the max, so index 0, 1 or 2 is picked.
       SoundEffectManager.playSoundEffect(soundEffectKeys[Random.Range(0,soundEffectKeys.Length)]);
    }

    public void InvokePlayAnimationWithDelay(float delay)
    {
        // Invoke finds the method by name, so renaming PlayAnimation breaks delayed calls.
        Invoke("PlayAnimation", delay);
    }
}
