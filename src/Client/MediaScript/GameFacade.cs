/*
 * Holds a single GameFacade in the inherited m_instance and creates it under a lock on first
 * access. Startup sends GAME_STARTUP with the app object, which runs GAME_STARTUP_Command. StopMVC
 * removes the proxy, mediators and commands and clears the instance, so the next Instance access
 * builds a fresh facade.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12201100
{
    /// <summary>
    /// 12201100 的 PureMVC 外观：启动时注册本游戏的启动命令(GameProxy 与切换界面的命令和 12200100 共用)；
    /// 离开游戏时 StopMVC 清掉实例，另一个游戏再建自己的外观
    /// </summary>
    public class GameFacade : Facade
    {
        public GameFacade() {}

        static GameFacade() {}

        public static IFacade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from each creating a facade.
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
            SendNotification(GameEvent.GAME_STARTUP, app);
        }

        public void StopMVC()
        {
            // The mediator names removed here must match the names GameMediator and
            // netControllerMediator register under, or those mediators stay registered.
            RemoveProxy(Game_12200100.GameProxy.NAME);
            RemoveMediator("GameMediator");
            RemoveMediator("netControllerMediator");

            RemoveCommand(GameEvent.GAME_STARTUP);
            RemoveCommand(GameEvent.WANTTOCHANGE_MAINGAME);
            RemoveCommand(GameEvent.CHANGE_VIEWSTATE);
            if (m_instance != null)
            {
                m_instance = null;
            }
        }

        public void GameFacade_SendNotification(string notificationName, object body = null)
        {
            SendNotification(notificationName, body);
        }

        protected override void InitializeController()
        {
            base.InitializeController();
            RegisterCommand(GameEvent.GAME_STARTUP, typeof(GAME_STARTUP_Command));
            RegisterCommand(GameEvent.CHANGE_VIEWSTATE, typeof(Game_12200100.CHANGE_VIEWSTATE_Command));
            RegisterCommand(GameEvent.WANTTOCHANGE_MAINGAME, typeof(Game_12200100.WANTTOCHANGE_MAINGAME_Command));
        }
    }
}
