/*
 * Loads both slider positions from GameSet at Start and writes a value to PlayerPrefs only when a
 * drag on that slider ends, then calls GameSet.Init.
 */
using UnityEngine;

/// <summary>
/// 游戏中的设置窗口：背景音乐和音效的音量，保存在 PlayerPrefs(GameSet)，背景音乐的音量交给正在进行的游戏
/// </summary>
public class UIGameSet : MonoBehaviour
{
    public UISlider UISlider_BG;
    public UISlider UISlider_Music;
    public UIButton UIBtn_Close;

    void Start()
    {
        UISlider_BG.value = GameSet.BGMusicVolume;
        UISlider_Music.value = GameSet.GameMusicVolume;
        UISlider_BG.onDragFinished = OnSlider_BGValueFinish;
        UISlider_Music.onDragFinished = OnSlider_MusicValueFinish;
        EventDelegate.Set(UIBtn_Close.onClick, OnClosePress);
    }

    //滑动条的OnDragFinished事件
    void OnSlider_BGValueFinish()
    {
        PlayerPrefs.SetFloat(GameSet.Key_BGMusicVolume, UISlider_BG.value);
        GameSet.Init();
        // Only the background volume is passed to the running game; this call needs
        // NetWServer.Instance.GameManager to be set.
        NetWServer.Instance.GameManager.Action_ResetBGVolume();
    }

    //滑动条的OnDragFinished事件
    void OnSlider_MusicValueFinish()
    {
        PlayerPrefs.SetFloat(GameSet.Key_GameMusicVolume, UISlider_Music.value);
        GameSet.Init();
    }

    public void OnClosePress()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
