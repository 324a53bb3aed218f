/*
 * Singleton that switches between the desk and game scenes and shows loading, note and message-box
 * UI. LoadGame shows the game loading screen and removes any UI_Table and UI_Game roots.
 * AsyncLoadingGame then additively loads the game scene, reparents its main group, initialises the
 * views, creates the hidden history object once and raises OnLoadingComplete. LoadDesk removes the
 * game UI and loads the desk scene. A note hides itself after 2 seconds, and a loading message
 * becomes a message box if nothing cancels it within 12 seconds.
 */
using System;
using UnityEngine;
using System.Collections;
using Game_12201100;

public class ZENVABEXLoading : Singleton<ZENVABEXLoading>
{
    public Transform Parent_SystemBox;
	private GameObject Obj_Group;
	public GameObject PannelFirst_Game_Group;
	public GameObject PannelSecond_Game_Group;
    public GameMainView_12201100 MainView_Component;
	
	public GameObject PannelFirst_Xiazhu_Control;
	
	public GameObject UI_Game = null;
	public CBDelegate OnLoadingComplete;

	public GameObject Obj_LoadingMsg;

	public GameObject Obj_NoteMsg;

	public GameObject Obj_LoadingGame;

	public GameObject Obj_LoadingDesk;
	
	private GameObject Obj_BoxMsg;
	private string LoadingOutTimeMsg;

	public GameObject Camera = null;


    public void Init()
    {


		// The group is looked up only once, and later calls keep the cached reference.
		if (!Obj_Group) {
			Obj_Group = GameObject.Find ("UI_Loading/Pane/UIStretch/Group");
			if (!Obj_Group) {
				Debug.LogError ("没有找到对象：UI_Loading/Pane/UIStretch/Group");
			}
		}
    }
    void Start()
    {
        // Keeps the device screen from sleeping while this object exists.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	public void ShowCamera(bool isState)
	{
        if (Camera != null)
        {
            Camera.SetActive(isState);
        }
	}
    void Update()
    {
    }

    IEnumerator AsyncLoadingGame()
    {
       
		yield return new WaitForEndOfFrame();
		AsyncOperation async = null;
        // Pad devices get their own scenes, object paths and prefabs, and the same IsPad choice is
        // repeated for each lookup below.
        if (!ConfigInfo.IsPad)
        {
            async = Application.LoadLevelAdditiveAsync("Game");
        }
        else
        {
           async = Application.LoadLevelAdditiveAsync("Game_Pad");
        }
		// Waits until the additive load finishes before searching for the new scene's objects.
		yield return async;

        UI_Game = GameObject.Find("UI_Game");
        if (UI_Game == null)
        {
            yield return null;
        }

        if(ConfigInfo.IsPad)
        {
            PannelFirst_Game_Group = GameObject.Find("UI_Game/PanelFirst/UIStretch/Group/Game_Group_Pad");
        }
        else
        {
            PannelFirst_Game_Group = GameObject.Find("UI_Game/PanelFirst/UIStretch/Group/Game_Group");
        }


        PannelSecond_Game_Group = GameObject.Find("UI_Game/PanelSecond/UIStretch/Group");
        //把游戏的内容组拉到 PanelFirst 的 Group 下面去
        if (null != PannelFirst_Game_Group)
        {
            // Renamed to Game_Group, so the Pad and non-Pad groups end up with one name, then
            // placed at zero position and unit scale under PanelFirst's Group.
            PannelFirst_Game_Group.name = "Game_Group";
            PannelFirst_Game_Group.transform.parent = UI_Game.transform.FindChild("PanelFirst").FindChild("UIStretch").FindChild("Group");
            PannelFirst_Game_Group.transform.localPosition = Vector3.zero;
            PannelFirst_Game_Group.transform.localScale = Vector3.one;
        }


        if (null != PannelSecond_Game_Group)
        {
            if (!ConfigInfo.IsPad)
            {
                // The betting control is looked up only when the second panel's group was found.
                PannelFirst_Xiazhu_Control = GameObject.Find("Group/Xiazhu_Control");
            }
            else
            {
                PannelFirst_Xiazhu_Control = GameObject.Find("Group/Xiazhu_Control_Pad");
            }
          
        }
 

        // Both views load their resources here, before OnLoadingComplete is raised.
        if (null != PannelFirst_Game_Group)
        {
            MainView_Component = PannelFirst_Game_Group.GetComponent<GameMainView_12201100>();
            MainView_Component.ResLoadAndInit();

            UseInfoView infoView = PannelFirst_Game_Group.GetComponent<UseInfoView>();
            infoView.ResLoad();
        }


        //增加一个 存历史模子的实例 OBj;
        CommonTool.RegAllParseFuc();

        // The history item is created only when GridObj is still null, so repeated game loads
        // reuse it; it is kept inactive.
        if (null == GameMainMgr_12201100.Instance.GridObj)
        {
            if (ConfigInfo.IsPad)
            {
                GameMainMgr_12201100.Instance.GridObj = Instantiate(Resources.Load("Prefabs_Pad/Main/Item_History_Pad")) as GameObject;
            }
            else
            {
                GameMainMgr_12201100.Instance.GridObj = Instantiate(Resources.Load("Prefabs/Main/Item_History")) as GameObject;
            }
            GameMainMgr_12201100.Instance.GridObj.SetActive(false);
        }
        

        if (OnLoadingComplete != null)
        {
            OnLoadingComplete();
        }
		Transform Tf = Obj_LoadingGame.transform.FindChild ("GameBG/Sprite/Label");
		if(Tf != null)
		{
			UILabel UILb_Text = Tf.GetComponent<UILabel>();
			UILb_Text.text ="正在接入下一局...请稍后";
		}

		Debug.LogError ("暂时注释，需要修复");


		// Any UI_Table that still exists after the game scene loads is destroyed.
		GameObject UIDesk = GameObject.Find ("UI_Table");
        if (UIDesk != null)
		{
			DestroyObject (UIDesk);
			Debug.LogError("为了防止意外泄漏，再删除一次这个场景");
		}
	
        

    }

    //去获取游戏数据
	private void SendGameInfo()
	{
        Debug.Log("@@@@请求游戏状态   time:" + Time.realtimeSinceStartup + "  dateTime:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		// Requests the game state through the main view's instance with code 150 and flag 1.
		GameMainView_12201100.Instance.SendGameData(150, (byte)1);
		
	}
	public void HideLoadingGame()
	{
		// Hides the game loading screen and turns the loading camera off.
		Obj_LoadingGame.SetActive (false);
		ShowCamera (false);
	}

	public void LoadDesk()
	{
        // Removes the game UI and the audio pool and stops all sounds before the desk scene is
        // loaded.
        GameObject bg = GameObject.Find("UI_Game");
        DestroyObject(bg);
    
        bg = GameObject.Find("AudioManagerPool");
        if (bg != null)
        {
            DestroyObject(bg);
        }

        _AudioManager.StopAllSound();

        StartCoroutine(AsyncLoadDeskGame());
	}

    public void LoadGame()
    {
		Obj_LoadingGame.SetActive (true);
		Obj_LoadingDesk.SetActive (false);
		  GameObject UIDesk = GameObject.Find ("UI_Table");
        if (UIDesk != null)
		{
			DestroyObject (UIDesk);
			Debug.LogError("删除DesK场景");
		}
		
        GameObject bg = GameObject.Find("UI_Game");
        if (bg != null)
        {
            DestroyObject(bg);
			Debug.LogError("删除UI_Game场景");
        }

        // Old scene roots are destroyed first, so GameObject.Find in AsyncLoadingGame reaches the
        // newly loaded objects.
        StartCoroutine(AsyncLoadingGame());
    }

    IEnumerator AsyncLoadDeskGame()
    {
        AsyncOperation async = null;
        if (!ConfigInfo.IsPad)
        {
            async = Application.LoadLevelAdditiveAsync("Desk");
        }
        else
        {
            async = Application.LoadLevelAdditiveAsync("Desk_Pad");
        }
		yield return async;
        // Once the desk scene is in, the desk loading screen is hidden and the loading camera is
        // turned back on.
        Obj_LoadingDesk.SetActive(false);

		ShowCamera (true);
    }

	//场景加载完成LOAD场景销毁掉
	public void DestroyGameObject()
	{
		GameObject Obj_UILOADING = GameObject.Find ("UI_Loading");

		UnityEngine.Object.Destroy (Obj_UILOADING);

        // Unloads assets that are no longer referenced now that the loading UI is gone.
        Resources.UnloadUnusedAssets();
	}
    //删除传进来的场景
    public void DestroyGameObject(GameObject destroyGO)
    {
        UnityEngine.Object.Destroy(destroyGO);
        Resources.UnloadUnusedAssets();
    }

	public void ShowNoteMsg(string msg)
	{
		// Without a note object, the message goes to CommonMonoMgr for 2 seconds instead.
		if (Obj_NoteMsg == null)
		{
			Debug.LogError("Obj_NoteMsg == null,msg:" + msg);
			CommonMonoMgr.Instance.ShowNoteMsg(msg, 2f);
			return;
		}

		// Showing a note also cancels any pending loading timeout.
		HideLoadingMsg();
		Obj_NoteMsg.SetActive(true);
		Obj_NoteMsg.transform.FindChild("NoteBox/Label_Note").GetComponent<UILabel>().text = msg;
		// The fade is restarted and any pending hide is cancelled, so each note gets a full 2
		// seconds. A second note shown 1.5 s after the first hides 2 s later, not 0.5 s later.
		TweenAlpha tAlpha = Obj_NoteMsg.GetComponent<TweenAlpha>();
        tAlpha.ResetToBeginning();
		if (IsInvoking("HideNoteMsg"))
		{
			CancelInvoke("HideNoteMsg");
		}
		Invoke("HideNoteMsg", 2f);
	}
	
	public void HideLoadingMsg()
	{
		if (IsInvoking("OnLoadingOutTimeEvent"))
		{
			CancelInvoke_OnLoadingOutTimeEvent();
		}
	}
	private void HideNoteMsg()
	{
		Obj_NoteMsg.SetActive(false);
	}

	public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm)
	{
		if (Obj_BoxMsg == null)
		{
			// The box is created under Parent_SystemBox and reused. After it is destroyed, Unity's
			// null check on Obj_BoxMsg is true, so a new box is instantiated.
			Obj_BoxMsg = Instantiate(Resources.Load("Prefabs/Game/ShowMsgBox")) as GameObject;

			Obj_BoxMsg.transform.parent = Parent_SystemBox;
			Obj_BoxMsg.transform.localPosition = Vector3.zero;
			Obj_BoxMsg.transform.localScale = Vector3.one;
		}
		Obj_BoxMsg.GetComponent<UIShowBox>().ShowBoxMsg(msg, confirmEvent, isOnlyConfirm, false,false);
	}
	
	public void ShowLoadingMsg(string tishiMsg, string outTimeMst)
	{
		if (Obj_LoadingMsg == null)
		{
			Debug.LogError("Obj_LoadingMsg == null,msg:" + tishiMsg);
			return;
		}

		// A new loading message restarts the 12-second timeout instead of adding a second one.
		if (IsInvoking("OnLoadingOutTimeEvent"))
		{
			CancelInvoke_OnLoadingOutTimeEvent();
		}

		Obj_LoadingMsg.SetActive(true);
		Obj_LoadingMsg.transform.FindChild("NoteBox/Label_Note").GetComponent<UILabel>().text = tishiMsg;

		LoadingOutTimeMsg = outTimeMst;

		// If HideLoadingMsg or ShowNoteMsg does not cancel it within 12 seconds,
		// OnLoadingOutTimeEvent hides the loading message and shows outTimeMst in a box.
		Invoke("OnLoadingOutTimeEvent", 12);
	}
    public void HideBoxMsg()
    {
        // Finds any UIShowBox in the scene, not only Obj_BoxMsg, and destroys just the first one
        // found.
        UIShowBox boxMsg = FindObjectOfType(typeof(UIShowBox)) as UIShowBox;
        if (boxMsg != null)
        {
            this.DestroyGameObject(boxMsg.gameObject);
        }
    }

	private void OnLoadingOutTimeEvent()
	{
		Obj_LoadingMsg.SetActive(false);

		ShowBoxMsg(LoadingOutTimeMsg, delegate
		           {
		}, false);
	}

	private void CancelInvoke_OnLoadingOutTimeEvent()
	{
		// Resets the loading fade, cancels the timeout and hides the loading message together, so
		// all three stay in step.
		TweenAlpha tAlpha = Obj_LoadingMsg.GetComponent<TweenAlpha>();
        tAlpha.ResetToBeginning();
		CancelInvoke("OnLoadingOutTimeEvent");
        Obj_LoadingMsg.SetActive(false);
	}
    public void LoadGameScene()
    {

    }
}
