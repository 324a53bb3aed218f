/*
 * Boots the game's PureMVC facade from one scene component and reacts to view-state changes. The
 * entry method stores the main view and starts a coroutine. That coroutine starts the facade with
 * this object, waits briefly, then raises OnChangeViewState with "GAMEMAIN". Destroying the
 * component stops the MVC system.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace Game_12200100
{
    public class GameStart : Singleton<GameStart>
    {
        private GameFacade facade;
        public TestView testView;
        public CBDelegate<string> OnChangeViewState;

        #region 游戏主界面加载

        public GameMainView_12200100 MainView_Component;
        public Transform PannelFirst_Game_Group;
        public Transform PannelSecond_Game_Group;
        public Transform PannelFirst_Xiazhu_Control;
        #endregion

        public CBDelegate OnLoadingComplete;

        public CBDelegate<GameMainView_12200100> OnStartGameMain;

        #region 与玩家有关的数据
        public void FuckStart(GameMainView_12200100 gameMainView)
        {
            // This is set before the coroutine starts, so the game-main state handler can find the
            // view to load.
            MainView_Component = gameMainView;
            StartCoroutine(Init());
        }

        #endregion
        
        #region MVCÑÌ³Ø¼¶

        private IEnumerator Init()
        {

            facade = GameFacade.Instance as GameFacade;
            facade.Startup(this);

            // Defers the first state change by 0.02 seconds, which is at least one frame, after
            // the facade starts.
            yield return new WaitForSeconds(0.02f);

            if (OnChangeViewState != null)
            {
                OnChangeViewState("GAMEMAIN");
            }
        }

        #endregion
        #region MVC-状态机实现

        /// <summary>
        /// 进入Welcome状态
        /// </summary>
        public void OnChange_WelcomeStateView()
        {
        }

        /// <summary>
        /// 进入选择台子状态
        /// </summary>
        public void OnChange_SelectTableStateView()
        {
            NGUIDebug.Log("OnChange_SelectTableStateView");
            ZENVABEXLoading.Instance.LoadDesk();
        }

        /// <summary>
        /// 进入游戏主状态
        /// </summary>
        public void OnChange_GameMainStateView()
        {
            NGUIDebug.Log("OnChange_GameMainStateView");
            // With no stored view, no loading starts.
            if (MainView_Component != null)
            {
                StartCoroutine(MainView_Component.ResLoadAndInit());
            }
        }

        private void OnDestroy()
        {
            facade.StopMVC();
        }
        #endregion

    }
}
