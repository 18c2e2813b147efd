/*
 * Reports whether the child "Animation" object is currently playing the PieceScale clip.
 */
using UnityEngine;

public class PieceScaleStateListener : MonoBehaviour {
	private Animation _animation;
	
	public bool IsPlayingPieceScale { get { return _animation.IsPlaying("PieceScale"); } }

	void Awake () {
		_animation = transform.Find("Animation").GetComponent<Animation>();
	}
}
