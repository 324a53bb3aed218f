/*
 * Sets up the PureMVC facade for this game as a lazily created singleton that maps the startup,
 * main-view startup, view-state change and main-game switch notifications to their commands.
 * Startup sends GAME_STARTUP carrying the app object. StopMVC removes the proxy, two mediators by
 * name and the commands, then clears the shared instance.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game_12200100;

namespace Game_12200100
{
    //定义‘外观’外部系统应用的多种MVC核心单例
    public class GameFacade : Facade
    {
        public GameFacade () {}

        static GameFacade() {}

        public static IFacade Instance
        {
            get
            {
                // Double-checked locking: the second null test inside the lock keeps two threads
                // from both creating a facade.
                if (m_instance == null)
                {
                    lock (m_staticSyncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new GameFacade();
                    }
                }

                return m_instance;
            }
        }

        /// <summary>
        /// 通过发送的外部请求启动整个系统工作
        /// </summary>
        public void Startup(UnityEngine.Object app)
        {
            NGUIDebug.Log("启动PureMvc");
            SendNotification(Notifications.GAME_STARTUP, app);
        }

        public void StopMVC()
        {
            RemoveProxy(GameProxy.NAME);
            RemoveMediator("GameMediator");
            RemoveMediator("netControllerMediator");

            RemoveCommand("GAME_STARTUP");

            RemoveCommand("GAMEMAIN_STARTUP");
            RemoveCommand("WANTTOCHANGE_MAINGAME");

            RemoveCommand("CHANGE_VIEWSTATE");
            // Clearing the instance makes the next Instance call build a fresh facade, which
            // registers its commands again.
            if (m_instance != null)
            {
                m_instance = null;
            }
        }

        public void GameFacade_SendNotification(string notificationName,object body)
        {
            SendNotification(notificationName, body);
        }

        // Override
        //
        // 范围：Controller 
        // 职责：注册Controller和Command
        protected override void InitializeController( )
        {
            // The base call runs first so the controller exists before commands are registered on
            // it.
            base.InitializeController( );
            Debug.Log("pure mvc InitializeController");
            RegisterCommand(Notifications.GAME_STARTUP, typeof(GAME_STARTUP_Command));

            RegisterCommand(Notifications.GAMEMAIN_STARTUP, typeof(GAMEMAIN_STARTUP_Command));   

            RegisterCommand(Notifications.CHANGE_VIEWSTATE, typeof(CHANGE_VIEWSTATE_Command));
            RegisterCommand(Notifications.WANTTOCHANGE_MAINGAME, typeof(WANTTOCHANGE_MAINGAME_Command));
        }
    }
}
