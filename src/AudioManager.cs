using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Plays the game's clips from two AudioSources on the Game object: one for the music, one for the
/// sounds. Clips are loaded from Resources at the AudioId's Description path.
/// </summary>
public class AudioManager
{
    private readonly AudioSource musicSource;
    private readonly AudioSource soundSource;

    private AudioId currentMusic;

    public AudioManager(GameObject owner)
    {
        musicSource = owner.AddComponent<AudioSource>();
        soundSource = owner.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Silent while sounds are off in the settings.
    /// </summary>
    public void PlaySound(AudioId id, float volume = 1f)
    {
        if (!Game.Settings.SoundEnabled)
        {
            return;
        }

        soundSource.PlayOneShot(LoadClip(id), volume);
    }

    /// <summary>
    /// Replaces the music playing; the same music already playing goes on. While music is off in
    /// the settings it plays muted.
    /// </summary>
    public AudioSource PlayMusic(AudioId id, float volume = 1f)
    {
        musicSource.volume = volume;
        if (musicSource.isPlaying && currentMusic == id)
        {
            return musicSource;
        }

        currentMusic = id;
        musicSource.Stop();
        musicSource.clip = LoadClip(id);
        musicSource.mute = !Game.Settings.MusicEnabled;
        musicSource.Play();
        return musicSource;
    }

    public void StopAllMusic()
    {
        musicSource.Stop();
    }

    /// <summary>
    /// Follows the music setting: switching it off silences the music playing, on brings it back.
    /// </summary>
    public void UpdateMusicMute()
    {
        musicSource.mute = !Game.Settings.MusicEnabled;
    }

    private static AudioClip LoadClip(AudioId id)
    {
        var field = typeof(AudioId).GetField(id.ToString());
        var description = (DescriptionAttribute)field.GetCustomAttributes(typeof(DescriptionAttribute), false)[0];
        return Resources.Load<AudioClip>(description.Description);
    }
}
