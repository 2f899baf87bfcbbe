// Replacement for the SoundManager asset. There is no audio device here: a sound that plays is a
// printed line, "sfx NAME volume V", with the position when one is given.
using System;
using UnityEngine;

public static class SoundManager
{
    static bool musicMuted, sfxMuted;
    static float musicVolume = 1, sfxVolume = 1;

    public static void MuteMusic() => musicMuted = !musicMuted;
    public static void MuteSFX() => sfxMuted = !sfxMuted;
    public static bool IsMusicMuted() => musicMuted;
    public static bool IsSFXMuted() => sfxMuted;
    public static void SetVolumeMusic(float volume) => musicVolume = volume;
    public static void SetVolumeSFX(float volume) => sfxVolume = volume;

    public static void PlaySFX(string clipName, bool looping = false, float delay = 0, float volume = 1, float pitch = 1, Vector3? position = null)
    {
        if (sfxMuted) return;
        Console.WriteLine("sfx " + clipName + " volume " + Vector3.F(volume * sfxVolume) + (position.HasValue ? " at " + position.Value : ""));
    }

    internal static void Reset()
    {
        musicMuted = sfxMuted = false;
        musicVolume = sfxVolume = 1;
    }
}
