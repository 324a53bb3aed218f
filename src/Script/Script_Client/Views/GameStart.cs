/*
 * Starts the game's PureMVC setup for a given main view and carries out screen changes requested
 * through the facade. Once the main view is stored, Init starts the facade, waits 0.02 seconds,
 * and then raises OnChangeViewState with the string "GAMEMAIN", which GameMediator forwards as
 * CHANGE_VIEWSTATE. GameMediator calls the OnChange_ methods back. The main-game one starts the
 * view's resource-loading coroutine when a view was given. OnDestroy stops the facade.
 */
using System.Collections;
using UnityEngine;

namespace Game_12201100
{
    public class GameStart : Singleton<GameStart>
    {
        private GameFacade facade;

        public TestView testView;

        public CBDelegate<string> OnChangeViewState;

        public GameMainView_12201100 MainView_Component;

        public Transform PannelFirst_Game_Group;
        public Transform PannelSecond_Game_Group;
        public Transform PannelFirst_Xiazhu_Control;

        public CBDelegate OnLoadingComplete;

        public CBDelegate<GameMainView_12201100> OnStartGameMain;

        public void FuckStart( GameMainView_12201100  gameMainView )
        {
            MainView_Component = gameMainView;

            StartCoroutine( Init( ) );
        }

        private IEnumerator Init()
        {
            facade = GameFacade.Instance as GameFacade;
            facade.Startup(this);
            yield return new WaitForSeconds(0.02f);

            if (OnChangeViewState != null)
            {
                OnChangeViewState("GAMEMAIN");
            }
        }

        public void OnChange_WelcomeStateView()
        {
            
        }

        public void OnChange_SelectTableStateView()
        {
            NGUIDebug.Log("OnChange_SelectTableStateView");
            ZENVABEXLoading.Instance.LoadDesk();
        }
        
        public void OnChange_GameMainStateView()
        {
            NGUIDebug.Log("OnChange_GameMainStateView");
            if ( MainView_Component != null )
            {
                StartCoroutine(MainView_Component.ResLoadAndInit());
            }
        }

        void OnDestroy()
        {
            facade.StopMVC();
        }
    }
}
