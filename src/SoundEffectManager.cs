using UnityEngine;

/// <summary>
/// Plays the game's sound effects by clip name. Mute and volume are kept across scenes, so the menu's
/// sound settings reach the game.
/// </summary>
public class SoundEffectManager : MonoBehaviour {
	public static SoundEffectManager instance;
	public static bool mute;
	public static float volume = 1f;

	public AudioSource audioSource;
	public AudioClip[] soundEffects;

	void Awake() {
		instance = this;
	}

	public static void playSoundEffect(string key) {
		instance.audioSource.mute = mute;
		instance.audioSource.volume = volume;
		foreach (AudioClip clip in instance.soundEffects) {
			if (clip.name == key) {
				instance.audioSource.PlayOneShot(clip);
			}
		}
	}
}
