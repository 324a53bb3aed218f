/*
 * Runs the settings window where the player picks one of three background tracks and sets the
 * background and game volumes. Start fills the controls from GameSet and only then binds their
 * handlers. Each change is written to PlayerPrefs and followed by GameSet.Init, and a track change
 * also restarts the background music through Loading. While the window exists, movement in UIGame
 * and UIRoom is switched off.
 */
using UnityEngine;
using System.Collections;

//游戏设置组件
public class UIHallGameSet : MonoBehaviour {

	public UIToggle		Toggle_BG1;
	public UIToggle		Toggle_BG2;
	public UIToggle		Toggle_BG3;

	public UISlider 	UISlider_BG;
	public UISlider 	UISlider_Music;

	public UIButton		UIBtn_BackClose;
	public UIButton		UIBtn_Close;

	/// <summary>
	/// Set while a track-change coroutine is pending, so that several onChange calls from one click
	/// start only one reload.
	/// </summary>
	bool 				IsChangeing = false;

	IEnumerator Start () 
	{
		yield return new WaitForEndOfFrame();

		// The restored values are assigned before the handlers are bound below, so setting them
		// here does not start a music reload.
		Toggle_BG1.value = 1 == GameSet.BGMusic;
		Toggle_BG2.value = 2 == GameSet.BGMusic;
		Toggle_BG3.value = 3 == GameSet.BGMusic;

		UISlider_BG.value		=	GameSet.BGMusicVolume;
		UISlider_Music.value	=	GameSet.GameMusicVolume;

		EventDelegate.Set(Toggle_BG1.onChange, 	new EventDelegate.Callback(OnToggle_BGValueChange));
		EventDelegate.Set(Toggle_BG2.onChange, 	new EventDelegate.Callback(OnToggle_BGValueChange));
		EventDelegate.Set(Toggle_BG3.onChange, 	new EventDelegate.Callback(OnToggle_BGValueChange));

		// Volumes are saved only when a drag ends, not on every step of the slider.
		UISlider_BG.onDragFinished 		=	new UIProgressBar.OnDragFinished(OnSlider_BGValueFinish);
		UISlider_Music.onDragFinished 	=	new UIProgressBar.OnDragFinished(OnSlider_MusicValueFinish);
		
		EventDelegate.Set(UIBtn_BackClose.onClick,new EventDelegate.Callback(OnClosePress));
		EventDelegate.Set(UIBtn_Close.onClick,new EventDelegate.Callback(OnClosePress));
	
		// These flags are turned back on in OnDestroy, however the window is closed.
		UIGame.IsCanMove = false;
		UIRoom.IsCanMove = false;
	}

	void OnDestroy()
	{
		UIGame.IsCanMove = true;
		UIRoom.IsCanMove = true;
	}

	//滑动条的OnDragFinished事件
	void OnSlider_BGValueFinish()
	{
		PlayerPrefs.SetFloat(GameSet.Key_BGMusicVolume,UISlider_BG.value);
		ResetBGMusic();
	}

	//滑动条的OnDragFinished事件
	void OnSlider_MusicValueFinish()
	{
		PlayerPrefs.SetFloat(GameSet.Key_GameMusicVolume,UISlider_Music.value);
		GameSet.Init();
	}

	//重新设置背景音乐
	void ResetBGMusic()
	{
		GameSet.Init();
		StartCoroutine(Loading.Instance.PlayBGMusic(GameSet.BGMusicVolume));
	}

	//背景音乐的切换
	void OnToggle_BGValueChange()
	{
		if (!IsChangeing)
		{
			IsChangeing = true;
			Loading.Instance.ShowLoadingMsg("正在加载音乐...", "加载超时");
			StartCoroutine(ChangeBGValue());
		}
	}

	IEnumerator ChangeBGValue()
	{
		// Waiting to the end of the frame lets all three toggles settle first; if none is on,
		// nothing is saved, but the flag and the loading message are still cleared.
		yield return new WaitForEndOfFrame();
		if (Toggle_BG1.value)
		{
			PlayerPrefs.SetInt(GameSet.Key_BGMusic,1);
			ResetBGMusic();
		}
		else if (Toggle_BG2.value)
		{
			PlayerPrefs.SetInt(GameSet.Key_BGMusic,2);
			ResetBGMusic();
		}
		else if (Toggle_BG3.value)
		{
			PlayerPrefs.SetInt(GameSet.Key_BGMusic,3);
			ResetBGMusic();
		}
		IsChangeing = false;
		Loading.Instance.HideLoadingMsg();
	}

	//关闭窗口
	public void OnClosePress()
	{
		Loading.Instance.DestroyGameObject(gameObject);
	}
}
