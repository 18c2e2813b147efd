using UnityEngine;

/// <summary>
/// Controls background music through the game object named BackgroundMusic, and the sound effects
/// through SoundEffectManager.
/// </summary>
public class SoundSettings : MonoBehaviour 
{
    AudioSource _backgroundMusicAudioSource;

	// Use this for initialization
	void Start () 
    {
        _backgroundMusicAudioSource = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();


	}

    public void MuteSoundEffects()
    {
        SoundEffectManager.mute = !SoundEffectManager.mute;
    }

    public void MuteMusic(bool mute)
    {
        // Works only after Start has found the audio source.
        _backgroundMusicAudioSource.mute = mute;
    }

    public void SetSoundEffectsVolume (float volume)
    {
        SoundEffectManager.volume = volume;
    }

    public void SetMusicVolume(float volume)
    {
        _backgroundMusicAudioSource.volume = volume;
    }
}
