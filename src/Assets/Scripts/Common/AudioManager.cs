/*
 * Plays music and sound effects through AudioController's named sources, reading volumes from
 * GameSet at play time. Background music always goes to the fixed BGM source and loops. One-shot
 * effects store their clip by name so they can be replayed later by name alone. Loop effects
 * repeat on their own named source. Every Play call replaces the source's clip, so a new sound on
 * the same name cuts off the one before it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏的背景音乐、音效和循环音效，音量取自设置(GameSet)
/// </summary>
public static class AudioManager
{
    private const string BGM = "BGM";

    private static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public static void PlayBGM(string name, AudioClip clip)
    {
        Play(BGM, clip, true, GameSet.BGMusicVolume);
    }

    public static void StopBGM()
    {
        StopAudio(BGM);
    }

    public static void ChangeMusicVolume()
    {
        AudioController.GetInstance().GetPlayer(BGM).volume = GameSet.BGMusicVolume;
    }

    public static void PlayEffectAudio(string name, AudioClip clip)
    {
        clips[name] = clip;
        Play(name, clip, false, GameSet.GameMusicVolume);
    }

    /// <summary>
    /// 播放之前用过的音效
    /// </summary>
    public static void PlayEffectAudio(string name)
    {
        AudioClip clip;
        // A name with no stored clip does nothing, with no error.
        if (clips.TryGetValue(name, out clip))
        {
            PlayEffectAudio(name, clip);
        }
    }

    public static void PlayLoopAudio(string name, AudioClip clip)
    {
        Play(name, clip, true, GameSet.GameMusicVolume);
    }

    public static void StopAudio(string name)
    {
        AudioController.GetInstance().GetPlayer(name).Stop();
    }

    private static void Play(string name, AudioClip clip, bool loop, float volume)
    {
        AudioSource player = AudioController.GetInstance().GetPlayer(name);
        player.clip = clip;
        player.loop = loop;
        player.volume = volume;
        player.Play();
    }
}
