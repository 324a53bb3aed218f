/*
 * A singleton that switches between a game scene and a desk scene, both loaded additively, and
 * shows the loading, note and message-box prompts. LoadGame shows the game loading page and
 * destroys any existing UI_Table and UI_Game roots. It then starts a coroutine that loads the
 * phone or pad scene, finds and sets up its panels, creates the history item template once, and
 * fires OnLoadingComplete. LoadDesk tears down the game root and its audio objects before loading
 * the desk scene and turning the camera back on. The prompts share Unity Invoke timers:
 * ShowLoadingMsg arms a 12-second timeout that swaps the loading text for a box, and a new note or
 * loading message cancels a pending timeout first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Game_12200100
{
    public class ZENVABEXLoading : Singleton<ZENVABEXLoading>
    {
        /// <summary>
        /// 底层系统 对话框 显示在这个物体之下 UI_System
        /// </summary>
        public Transform Parent_SystemBox;
        

        /// <summary>
        /// Cached by Init. The path lookup runs only while this is still null.
        /// </summary>
        GameObject Obj_Group;

        /// <summary>
        /// 游戏主场景的 GUI 面板
        /// </summary>
        public GameObject PannelFirst_Game_Group;
        /// <summary>
        /// 投注上下翻转的面板
        /// </summary>
        public GameObject PannelSecond_Game_Group;
        
        /// <summary>
        /// 游戏主场景的field
        /// </summary>
        public GameMainView_12200100 MainView_Component;

        /// <summary>
        /// 影响移动的下注控制部分
        /// </summary>
        public GameObject PannelFirst_Xiazhu_Control;

        /// <summary>
        /// 那个天空面板
        /// </summary>
        public GameObject UI_Game;
  
        /// <summary>
        /// Raised at the end of AsyncLoadingGame, after the panels are looked up and initialised
        /// and the history template exists. A null delegate is skipped.
        /// </summary>
        public CBDelegate OnLoadingComplete;

        public GameObject Obj_LoadingMsg;//加载场景过渡页面
        public GameObject Obj_NoteMsg;//加载场景过渡页面
        public GameObject Obj_LoadingGame;

        public GameObject Obj_LoadingDesk;

        /// <summary>
        /// Created the first time ShowBoxMsg runs and reused after that.
        /// </summary>
        GameObject Obj_BoxMsg;

        /// <summary>
        /// Set by ShowLoadingMsg and read when the timeout fires. A later ShowLoadingMsg overwrites
        /// it, so the box shows the text from the latest call.
        /// </summary>
        string LoadingOutTimeMsg;

        /// <summary>
        /// 主摄像头 UI Camera
        /// </summary>
        public GameObject Camera;

        /// <summary>
        /// If the group is not found, the error is logged and the field stays null, so a later Init
        /// call searches again.
        /// </summary>
        public void Init()
        {
            if (!Obj_Group)
            {
                Obj_Group = GameObject.Find("UI_Loading/Pane/UIStretch/Group");
                if (!Obj_Group)
                {
                    Debug.LogError("没有找到对象：UI_Loading/Pane/UIStretch/Group");
                }
            }
        }

        void Start()
        {
            // Keeps the device screen awake for as long as this component runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        /// <summary>
        /// Does nothing when no camera is assigned.
        /// </summary>
        public void ShowCamera(bool isState)
        {
            if (null != Camera)
            {
                Camera.SetActive(isState);
            }
		}

        void Update()
        {

        }

        private IEnumerator AsyncLoadingGame()
        {
            yield return new WaitForEndOfFrame();

            AsyncOperation async = null;

            // ConfigInfo.IsPad selects the pad or phone variant of the scene. The same choice
            // drives every path lookup below.
            if(!ConfigInfo.IsPad)
                async = Application.LoadLevelAdditiveAsync("Game");
            else
                async = Application.LoadLevelAdditiveAsync("Game_Pad");

            // Yielding the AsyncOperation resumes this coroutine only after the additive load has
            // finished.
            yield return async;

            UI_Game = GameObject.Find("UI_Game");
            if (UI_Game == null)
            {
                yield return null;
            }

            if (ConfigInfo.IsPad)
            {
                PannelFirst_Game_Group = GameObject.Find("UI_Game/PanelFirst/UIStretch/Group/Game_Group_Pad");
            }
            else
            {
                PannelFirst_Game_Group = GameObject.Find("UI_Game/PanelFirst/UIStretch/Group/Game_Group");
            }
            PannelSecond_Game_Group = GameObject.Find("UI_Game/PanelSecond/UIStretch/Group");
            //重命名
            if (null != PannelFirst_Game_Group)
            {
                // Renaming the pad group to Game_Group gives both layouts the same name. Resetting
                // the local position and scale puts it at the parent's origin at unit size.
                PannelFirst_Game_Group.name = "Game_Group";
                PannelFirst_Game_Group.transform.parent = UI_Game.transform.FindChild("PanelFirst").FindChild("UIStretch").FindChild("Group");
                PannelFirst_Game_Group.transform.localPosition = Vector3.zero;
                PannelFirst_Game_Group.transform.localScale = Vector3.one;
            }
            if (null != PannelSecond_Game_Group)
            {
                // The bet-control panel is searched only when the second panel was found. Its name
                // also depends on the layout.
                if (!ConfigInfo.IsPad)
                {
                    PannelFirst_Xiazhu_Control = GameObject.Find("Group/Xiazhu_Control");
                }
                else
                {
                    PannelFirst_Xiazhu_Control = GameObject.Find("Group/Xiazhu_Control_Pad");
                }
            }

            if (null != PannelFirst_Game_Group)
            {
                // The main view and info view load their resources here, before OnLoadingComplete
                // fires.
                MainView_Component = PannelFirst_Game_Group.GetComponent<GameMainView_12200100>();
                MainView_Component.ResLoadAndInit();

                UseInfoView infoView = PannelFirst_Game_Group.GetComponent<UseInfoView>();
                infoView.ResLoad();
            }

            CommonTool.RegAllParseFuc();
            // The history item template is instantiated only on the first load and kept inactive.
            // Later loads reuse the existing GridObj.
            if (null == GameMainMgr_12200100.Instance.GridObj)
            {
                //预设加载没有转化为同步加载，优化游戏运行开始的速度问题
                if (ConfigInfo.IsPad)
                {
                    GameMainMgr_12200100.Instance.GridObj = Instantiate(Resources.Load("Prefabs_Pad/Main/Item_History_Pad")) as GameObject;
                }
                else
                {
                    GameMainMgr_12200100.Instance.GridObj = Instantiate(Resources.Load("Prefabs/Main/Item_History")) as GameObject;
                }
                GameMainMgr_12200100.Instance.GridObj.SetActive(false);

            }

            if (OnLoadingComplete != null)
            {
                OnLoadingComplete();
            }

            Transform Tf;
            // Changes the loading page label so that the next time the page is shown it reads as
            // reconnecting to the next round.
            Tf = Obj_LoadingGame.transform.FindChild("GameBG/Sprite/Label");

            if (Tf != null)
            {
                UILabel UILb_Text = Tf.GetComponent<UILabel>();
                UILb_Text.text = "正在接入下一局...请稍后";
            }

            Debug.LogError("暂时注释，需要修复");
            // Removes any UI_Table that is still present after the game scene has loaded.
            GameObject go = GameObject.Find("UI_Table");
            if (go != null)
            {
                GameObject.DestroyObject(go);
                Debug.LogError("为了防止意外泄漏，再删除一次这个场景");
            }
        }

        private void SendGameInfo()
        {
            Debug.Log("@@@@请求游戏状态   time:" + Time.realtimeSinceStartup + "  dateTime:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            GameMainView_12200100.Instance.SendGameData(150, 1);
        }



        /// <summary>
        /// 隐藏加载场景过渡页面
        /// </summary>
        public void HideLoadingGame()
        {
            Obj_LoadingGame.SetActive(false);
            ShowCamera(false);
        }

        public void LoadDesk()
        {
            GameObject go;
            //注意这里要先删除主场景，这样才能保证  1：AudiosManagerPool  被删除 ，2：Thread线程中的对象被处理
            go = GameObject.Find("UI_Game");
            GameObject.DestroyObject(go);
            // The audio pool and the start objects are destroyed only when they exist, so calling
            // this twice is harmless for them.
            go = GameObject.Find("AudioManagerPool");
            if (go != null)
            {
                GameObject.DestroyObject(go);
            }
            go = GameObject.Find("Game_12201100.GameStart");
            if (go != null)
            {
                GameObject.DestroyObject(go);
            }
            //-----this object 'Game_12200100.GameStart' is exist in Updater scene
            go = GameObject.Find("Game_12200100.GameStart");
            if (go != null)
            {
                GameObject.DestroyObject(go);
            }
            // Sounds are stopped before the desk load starts, so nothing from the game keeps
            // playing over the desk.
            _AudioManager.StopAllSound();
            StartCoroutine(AsyncLoadDeskGame());
        }
        /// <summary>
        /// 加载游戏的 场景  命名为 UI_Game
        /// </summary>
        public void LoadGame()
        {
            // The game loading page is shown and the desk page hidden before the old roots are
            // destroyed.
            Obj_LoadingGame.SetActive(true);
            Obj_LoadingDesk.SetActive(false);


            GameObject go;
            go = GameObject.Find("UI_Table");
            if (go != null)
            {
                GameObject.DestroyObject(go);
                Debug.LogError("删除DesK场景");
            }
            go = GameObject.Find("UI_Game");
            if (go != null)
            {
                GameObject.DestroyObject(go);
                Debug.LogError("删除UI_Game场景");
            }

            // The coroutine does the scene load and the setup. This method returns immediately.
            StartCoroutine(AsyncLoadingGame());
        }
        private IEnumerator AsyncLoadDeskGame()
        {
            AsyncOperation async = null;

            if (!ConfigInfo.IsPad)
                async = Application.LoadLevelAdditiveAsync("Desk");
            else
                async = Application.LoadLevelAdditiveAsync("Desk_Pad");

            yield return async;

            // Pairs with HideLoadingGame: once the desk scene is ready, its loading page goes away
            // and the camera is turned back on.
            Obj_LoadingDesk.SetActive(false);
            ShowCamera(true);
        }

        public void DestroyGameObject()
        {
            // Destroys the whole UI_Loading root, then asks Unity to free assets that no longer
            // have references.
            GameObject loadingGobj = GameObject.Find("UI_Loading");
            Destroy(loadingGobj);
            //释放所有的loading界面资源
            Resources.UnloadUnusedAssets();
        }

        public void DestroyGameObject(GameObject destroyGO)
        {
            Destroy(destroyGO);
            //释放所有不再使用的资源（包括前面一个场景）
            Resources.UnloadUnusedAssets();
        }


        /// <summary>
        /// 常规的弹出文本提示
        /// </summary>
        public void ShowNoteMsg(string msg)
        {
            // Without a note object, the message goes to CommonMonoMgr for two seconds instead.
            if (Obj_NoteMsg == null)
            {
                Debug.LogError("Obj_NoteMsg == null,msg:" + msg);
                CommonMonoMgr.Instance.ShowNoteMsg(msg, 2);
                return;
            }

            //再显示提示
            HideLoadingMsg();
            Obj_NoteMsg.SetActive(true);
            Obj_NoteMsg.transform.FindChild("NoteBox/Label_Note").GetComponent<UILabel>().text = msg;
            // Restarts the fade so that each new note plays its alpha tween from the start.
            Obj_NoteMsg.GetComponent<TweenAlpha>().ResetToBeginning();
            //-------取消隐藏当前提示
            if (IsInvoking("HideNoteMsg")) CancelInvoke("HideNoteMsg");
            //-------延时调用
            Invoke("HideNoteMsg", 2);
        }

        /// <summary>
        /// 隐藏提示
        /// </summary>
        public void HideLoadingMsg()
        {
            // Acts only while a timeout is pending. If the timer has already fired, the box it
            // opened stays up.
            if (IsInvoking("OnLoadingOutTimeEvent"))
            {
                CancelInvoke_OnLoadingOutTimeEvent();
            }
        }

        /// <summary>
        /// 隐藏提示
        /// </summary>
        void HideNoteMsg()
        {
            Obj_NoteMsg.SetActive(false);
        }

        /// <summary>
        /// The box is parented under Parent_SystemBox at zero offset and unit scale. The message,
        /// the confirm action and isOnlyConfirm are passed through to UIShowBox.
        /// </summary>
        public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm)
        {
            if (Obj_BoxMsg == null)
            {
                Obj_BoxMsg = Instantiate(Resources.Load("Prefabs/Game/ShowMsgBox")) as GameObject;
                Obj_BoxMsg.transform.parent = Parent_SystemBox;
                Obj_BoxMsg.transform.localPosition = Vector3.zero;
                Obj_BoxMsg.transform.localScale = Vector3.one;
            }
            Obj_BoxMsg.GetComponent<UIShowBox>().ShowBoxMsg(msg, confirmEvent, isOnlyConfirm, false, false);
        }

        /// <summary>
        /// 加载时的弹出文本
        /// 默认为十二秒后就弹出一个Box提示用户
        /// 这放在很多加载地方需要注意
        /// </summary>
        public void ShowLoadingMsg(string tishiMsg, string outTimeMst)
        {
            // Without a loading object, the call logs and returns without arming any timeout.
            if (Obj_LoadingMsg == null)
            {
                Debug.LogError("Obj_LoadingMsg == null,msg:" + tishiMsg);
                return;
            }
            //-------取消隐藏当前提示
            if (IsInvoking("OnLoadingOutTimeEvent")) CancelInvoke_OnLoadingOutTimeEvent();
            Obj_LoadingMsg.SetActive(true);
            Obj_LoadingMsg.transform.FindChild("NoteBox/Label_Note").GetComponent<UILabel>().text = tishiMsg;
            //超时页面提示文本
            LoadingOutTimeMsg = outTimeMst;
            //-------延时调用
            Invoke("OnLoadingOutTimeEvent", 12);
        }

        /// <summary>
        /// 弹出层 关闭
        /// </summary>
        public void HideBoxMsg()
        {
            // Destroys the first UIShowBox found in the scene. Unity reports a destroyed object as
            // null, so if it was Obj_BoxMsg, the next ShowBoxMsg creates a new box.
            UIShowBox findBox = (UIShowBox)GameObject.FindObjectOfType(typeof(UIShowBox));
            if(findBox != null)
            {
                DestroyGameObject(findBox.gameObject);
            }
        }

        /// <summary>
        /// Runs 12 seconds after ShowLoadingMsg if nothing cancelled it. It hides the loading text
        /// and shows the stored timeout text in a box whose confirm action does nothing.
        /// </summary>
        void OnLoadingOutTimeEvent()
        {
            Obj_LoadingMsg.SetActive(false);
            ShowBoxMsg(LoadingOutTimeMsg, () => { }, false);
        }

        void CancelInvoke_OnLoadingOutTimeEvent()
        {
            // Resets the tween, stops the timer and hides the object, so the next ShowLoadingMsg
            // starts from a clean state.
            Obj_LoadingMsg.GetComponent<TweenAlpha>().ResetToBeginning();
            CancelInvoke("OnLoadingOutTimeEvent");
            Obj_LoadingMsg.SetActive(false);
        }

        public void LoadGameScene()
        {
           
        }
    }
}
