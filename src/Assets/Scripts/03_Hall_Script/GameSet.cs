/*
 * Keeps the sound and display settings in static fields. The static constructor loads the saved
 * ones from PlayerPrefs on first use, and Init can be called again to reload them after they are
 * saved elsewhere. IsOpenEffect and QualityLevel are not read from PlayerPrefs and keep their
 * initial values.
 */
using UnityEngine;

/// <summary>
/// 游戏设置：背景音乐、音量、开局显示帮助保存在 PlayerPrefs；音效、画质
/// </summary>
public static class GameSet
{
    public static readonly string Key_BGMusic = "key_bgmusic";
    public static readonly string Key_BGMusicVolume = "key_bgmusicvolume";
    public static readonly string Key_GameMusicVolume = "key_gamemusicvolume";
    public static readonly string Key_IsOpenHelpOnStart = "key_isopenhelponstart";

    public static int BGMusic;                  //背景音乐 1~3
    public static float BGMusicVolume;
    public static float GameMusicVolume;
    public static bool IsOpenEffect = true;
    public static int QualityLevel = 2;         //画质 0~2
    public static bool IsOpenHelpOnStart;

    static GameSet()
    {
        Init();
    }

    /// <summary>
    /// 从 PlayerPrefs 重新读取设置
    /// </summary>
    public static void Init()
    {
        BGMusic = PlayerPrefs.GetInt(Key_BGMusic, 1);
        BGMusicVolume = PlayerPrefs.GetFloat(Key_BGMusicVolume, 1f);
        GameMusicVolume = PlayerPrefs.GetFloat(Key_GameMusicVolume, 1f);
        // Stored as an int where 1 means true. The default of 1 shows help when nothing has been
        // saved.
        IsOpenHelpOnStart = PlayerPrefs.GetInt(Key_IsOpenHelpOnStart, 1) == 1;
    }
}
