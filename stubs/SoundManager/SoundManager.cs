// Stand-in for the sound manager asset (a global audio facade): it keeps the music mute state and plays nothing.
using UnityEngine;

public enum SoundDuckingSetting
{
    DoNotDuck
}

public delegate void SongCallBack();

public static class SoundManager
{
    private static bool s_MusicMuted;

    public static void PlaySFX(AudioClip clip)
    {
        PlaySFX(clip, false);
    }

    public static void PlaySFX(AudioClip clip, bool looping)
    {
        PlaySFX(clip, looping, 0f);
    }

    public static void PlaySFX(AudioClip clip, bool looping, float delay)
    {
        PlaySFX(clip, looping, delay, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
    }

    public static void PlaySFX(AudioClip clip, bool looping, float delay, float volume, float pitch, Vector3 location,
        SongCallBack runOnEndFunction, SoundDuckingSetting duckingSetting, float duckVolume, float duckPitch)
    {
        // Nothing is played: there is no audio device.
    }

    public static bool IsMusicMuted()
    {
        return s_MusicMuted;
    }

    public static void MuteMusic(bool toggle)
    {
        s_MusicMuted = toggle;
    }

    // Toggles the music and gives the state it had before, which the callers keep to restore it later.
    public static bool MuteMusic()
    {
        bool wasMuted = s_MusicMuted;
        s_MusicMuted = !wasMuted;
        return wasMuted;
    }

    public static void MuteSFX(bool toggle)
    {
    }
}
